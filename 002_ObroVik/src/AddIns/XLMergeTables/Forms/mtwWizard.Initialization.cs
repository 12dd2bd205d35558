/*
 * Sets up the wizard form: the constructor registers the skin assembly, builds the controls, ties
 * the window to Excel on version 15 and later, lays out controls for the current skin, creates the
 * options and the ActionProcess, and subscribes to its events. It then calls
 * InitializeUserObjetcs, which picks the start page, builds the about links, fills the sheets tree
 * and chooses a second sheet. Skin changes re-run the layout through the StyleChanged handler.
 * WndProc keeps the form above Excel only while Excel is the active application.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLMergeTables.Actions;
using ObroVik.AddIns.XLMergeTables.Classes;
using DevExpress.XtraBars;
using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using System.Drawing.Drawing2D;
using ObroVik.AddIns.Common.XL.adxSkinXL;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLMergeTables.Forms {
	/// <summary>
	/// A form with the Excel Merge Tables 'Wizard' content
	/// </summary>
	internal partial class mtwWizard : DevExpress.XtraEditors.XtraForm {
		/// <summary>
		/// Windows sends this when the application gains or loses focus; a nonzero wParam means it
		/// is being activated.
		/// </summary>
		private const int WM_ACTIVATEAPP = 0x001C;
		/// <summary>
		/// Image indexes for workbook and worksheet nodes in the sheets tree built by
		/// FillSheetsTree.
		/// </summary>
		private const int WorkbookImageIndex = 0;
		private const int WorksheetImageIndex = 1;
		private const int MAX_SHOWED_KEY_COLUMNS_COUNT = 12;
		private const int ACTION_FILTER_SHOW_ADDED_COLUMNS = 1;
		private const int ACTION_FILTER_SHOW_UPDATED_COLUMNS = 2;
		private const int ACTION_FILTER_SHOW_MATCHING_COLUMNS = 3;
		private readonly SameNameColumns sameNameColumns;
		/// <summary>
		/// Maps each wizard page to its step label, so every page has one label.
		/// </summary>
		private readonly Dictionary<XtraTabPage, Control> arrTabPageLabels;
		public  string WizardWindowTitle { get; set; }
		protected readonly ActionProcess ActionProcess;
		public readonly AppOptions Options;
		private EventHandler btnNextClickHandler;
		private EventHandler btnBackClickHandler;
		private EventHandler btnFinishClickHandler;
		private static mtwWizard activeForm;

		// Workaround to lighten form text, since DX GetDisabledForeColor is too dark for Metro skin
		private readonly Color disabledCellTextForeColor = Color.FromArgb(135, 135, 135);
		private readonly Color disabledSelectedCellTextForeColor = Color.FromArgb(185, 193, 202);

		internal mtwWizard(AdxThreadInfo threadInfo) {			
			// This runs before InitializeComponent, so the extra skins are registered by the time
			// the controls are built.
			SkinManager.Default.RegisterAssembly(typeof(AblebitsSP).Assembly);
			
			InitializeComponent();

			InitializeImages();

			// On Excel version 15 and later the form stays on top and is given Excel as owner;
			// WndProc then toggles TopMost as Excel gains or loses focus.
			if ((int)adxExcelUtils.Application.appVersion >= 15) {
				TopMost = true;
				adxExcelUtils.ChangeFormOwner(this);
			} else
				TopMost = false;

			ApplyDefaultSkinStyle();
			UserLookAndFeel.Default.StyleChanged += DefaultLookAndFeel_StyleChanged;

			// Puts the second header checkbox's right edge on the key columns panel's right edge,
			// level with the first checkbox.
			cbSecondRangeHasHeader.Location = 
				new Point(KeyColumnsTablePanel.Right - cbSecondRangeHasHeader.Width, cbFirstRangeHasHeader.Top);

			arrTabPageLabels = new Dictionary<XtraTabPage, Control> {
				{ tsWelcome, WelcomeStepLabel },
				{ tsSelectFirstRange, SelectFirstRangeStepLabel },
				{ tsSelectSecondRange, SelectSecondRangeStepLabel },
				{ tsKeyColumns, KeyColumnsStepLabel },
				{ tsDisplayColumns, DisplayColumnsStepLabel },
				{ tsResultOptions, ResultOptionsStepLabel },
				{ tsFinish, FinishStepLabel }
			};

			WizardWindowTitle = Text;
			Options = new AppOptions();
			// ActionProcess must exist before the event subscriptions below and before
			// InitializeUserObjetcs, which assigns sheets to its sources.
			ActionProcess = new ActionProcess(Options);
			sameNameColumns = new SameNameColumns();

			ActionProcess.ProgressIndicator = new ProgressBarInetrfaceAdapter(pbSearch);
			ActionProcess.FirstSource.AfterFillColumnNames += SourceCTR_AfterFillColumnNames;
			ActionProcess.SecondSource.AfterFillColumnNames += SecondSourceCTR_AfterFillColumnNames;
			ActionProcess.BeforeStart += ActionProcess_BeforeStart;
			ActionProcess.AfterFinish += ActionProcess_AfterFinish;
			ActionProcess.ProcessRows += ActionProcess_ProcessRows;

			// Runs last because it needs the controls, the skin layout and ActionProcess to be
			// ready.
			InitializeUserObjetcs(threadInfo);
		}

		private void InitializeImages() {
			Image titleImage = WelcomeTitleImage.Image;

			PictureBox[] imageControls = new PictureBox[] {
				WelcomeTitleImage,
				SelectSecondRangeTitleImage,
				SelectFirstRangeTitleImage,
				ResultOptionsTitleImage,
				KeyColumnsTitleImage,
				DisplayColumnsTitleImage
			};

			// Every page title shows the same image as the welcome page.
			Array.ForEach(imageControls, item => item.Image = titleImage);
		}

		private void ApplyDefaultSkinStyle() {
			var skinName = UserLookAndFeel.Default.SkinName;
			// For a skin named "X" the resource looked up is "X_wizard_big_bg";
			// ResourceManager.GetObject returns null when no such resource exists, which clears
			// the background.
			string imageName = string.Format("{0}_{1}", skinName, "wizard_big_bg");
			
			var resource = (Bitmap)global::AddIns.Templates.Properties.Resources.ResourceManager.GetObject(imageName, global::AddIns.Templates.Properties.Resources.Culture);
			this.BackgroundImage = resource;

			var isMetroSkinUsed = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL";
			// offset is -5 under the Metro skin and -3 otherwise; leftOffset is 2 or 0.
			var offset = (isMetroSkinUsed ? -2 : 0) - 3;
			var leftOffset = (isMetroSkinUsed) ? 2 : 0;

			// Example: if the color editor ends 10 px right of the checkbox, the non-Metro width
			// shrinks by 13 so it ends 3 px inside; under Metro it shrinks by 15 and the shift of
			// 2 below also leaves it 3 px inside.
			edUpdatedValuesColor.Width = edUpdatedValuesColor.Width + offset -
				(edUpdatedValuesColor.Right - cbClearColorOfNonUpdatedCells.Right);

			edUpdatedValuesColor.Left = edUpdatedValuesColor.Left + leftOffset;
			cbCreateBackupWorksheet.Left = edFirstRange.Left - (isMetroSkinUsed ? 3 : 2);


			if (UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL") {
				ApplyMetroSkinStyle();
			}
		}

		private void ApplyMetroSkinStyle() {
			// Removes left and right padding but keeps top and bottom.
			KeyColumnsTablePanel.Padding = new System.Windows.Forms.Padding(0, KeyColumnsTablePanel.Padding.Top, 0, KeyColumnsTablePanel.Padding.Bottom);
			DisplayColumnsTablePanel.Padding = new System.Windows.Forms.Padding(0, DisplayColumnsTablePanel.Padding.Top, 0, DisplayColumnsTablePanel.Padding.Bottom);

			var left = KeyColumnsTablePanel.Left;
			var width = KeyColumnsTablePanel.Width;
			// Measured before the Metro appearance and the width change below, so the navigation
			// panel's right padding can keep the old right gap plus one pixel.
			var rightOffset = pcMain.Width - KeyColumnsTablePanel.Right;
			
			MetroSkin.ApplyWizardAppearance(this, left, width);

			pcMain.Width = this.pnlNavigation.Width;
			this.pnlNavigation.Padding = new Padding(pnlNavigation.Padding.Left, pnlNavigation.Padding.Top, rightOffset + 1, pnlNavigation.Padding.Bottom);

			foreach (var tree in new[] { tblKeyColumns, tblDisplayColumnsRange2 }) {
				tree.Appearance.FocusedRow.ForeColor = tree.Appearance.Row.ForeColor;
				tree.Appearance.FocusedRow.Options.UseForeColor = false;
				
				tree.Appearance.FocusedCell.ForeColor = tree.Appearance.Row.ForeColor;
				tree.Appearance.FocusedCell.Options.UseForeColor = false;
			}
		}

		private void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e) {
			ApplyDefaultSkinStyle();
		}

		/// <summary>
		/// The TopMost switching applies only on Excel version 15 and later and only while the form
		/// is visible; on deactivation TopMost is cleared so the wizard does not float over other
		/// applications.
		/// </summary>
		protected override void WndProc(ref Message msg) {
			if (msg.Msg == WM_ACTIVATEAPP) {
				if ((int)adxExcelUtils.Application.appVersion >= 15) {
					bool fActivate = ((int)msg.WParam != 0);
					if (Visible) {
						if (fActivate) {
							TopMost = true;
							Show();
						} else 
							TopMost = false;
					}
				}
			}

			// Every message, including WM_ACTIVATEAPP, still gets default handling.
			base.WndProc(ref msg);
		}

		private void InitializeUserObjetcs(AdxThreadInfo threadInfo) {	
			// Tab headers are hidden; pages change only through code.
			pcMain.ShowTabHeader = DefaultBoolean.False;
			pcMain.SelectedTabPage = tsWelcome;

			// The label's text is a format string whose {0} gets the current year.
			WelcomeCopyrightLabel.Text = string.Format(WelcomeCopyrightLabel.Text, DateTime.Today.Year);
			lblVersion.Text = Consts.ProductVersion.ToString();
			bool actived = false;
			UpdateInfoPanelsState(threadInfo);

			// Registered and activated copies skip the welcome page.
			if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion) {
				actived = true;
				pcMain.SelectedTabPage = tsSelectFirstRange;
			} else
				pcMain.SelectedTabPage = tsWelcome;

			lblHomePage.Links[0].LinkData = @"http://www.vendor.example/excel-lookup-tables/index.php?r1=visitsite&r2=mtw&r3=about";
			// The version parameter joins the product version, the RegSuffixes entry for the
			// activation flag and Excel's version after a slash; it is escaped as data, then the
			// whole link is escaped again.
			lblSupportPage.Links[0].LinkData = Uri.EscapeUriString(String.Format("http://www.vendor.example/support/index.php?addin={0}&version={1}",
				Uri.EscapeDataString("mergetables.net"),
				Uri.EscapeDataString(String.Format("{0}{1}{2}/{3}",
					Consts.ProductVersion.ToString(),
					Consts.RegSuffixes[actived],
					"",
					adxExcelUtils.Application.ProductVersion)
				)
			));

			RefreshButtons();
			Wizard_RefreshCaption(pcMain.SelectedTabPage);

			// The `as` cast gives null when the active sheet is not a worksheet.
			ActionProcess.FirstSource.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;

			// Fill and selecte a source item on the sheets tree
			trSecondRange.FocusedNodeChanged -= trSecondRange_FocusedNodeChanged;
			// The focus handler is detached while the tree is filled and a node chosen, and
			// reattached only once the second sheet is settled.
			FillSheetsTree(trSecondRange);
			TreeListNode activeSheetNode = FindSheetNode(ActionProcess.FirstSource.RangeSheet);

			TreeListNode parentNode = (activeSheetNode != null) ? activeSheetNode.ParentNode : null;
			TreeListNode nextSheetNode = null;
			TreeListNode nextWorkbookNode = null;

			// Prefer a sibling sheet: the next one, else the previous; with one sheet in the
			// workbook, fall back to the first sheet of the next or previous workbook.
			if (parentNode != null && parentNode.Nodes.Count > 1) {
				nextSheetNode = activeSheetNode.NextNode;
				if (nextSheetNode == null)
					nextSheetNode = activeSheetNode.PrevNode;
			}

			if (nextSheetNode == null && parentNode != null) {
				nextWorkbookNode = parentNode.NextNode;
				if (nextWorkbookNode == null)
					nextWorkbookNode = parentNode.PrevNode;

				if (nextWorkbookNode != null && nextWorkbookNode.HasChildren)
					nextSheetNode = nextWorkbookNode.FirstNode;
			}

			// When another sheet exists, the first range's sheet is hidden from the tree, and so
			// is its workbook if that was its only sheet.
			if (nextSheetNode != null) {
				activeSheetNode.Visible = false;
				parentNode.Visible = (parentNode.Nodes.Count > 1);
			}

			// Restores the second range kept from an earlier run; any exception falls back to the
			// active sheet.
			if (AppOptions.TemporaryOptions.SecondRangeSave != null) {
				try {
					edSecondRange.Text = AppOptions.TemporaryOptions.SecondRangeSave.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);
					ActionProcess.SecondSource.RangeSheet = AppOptions.TemporaryOptions.SecondRangeSave.Worksheet;
					ActionProcess.SecondSource.SetBaseRange(AutoExpandRange(AppOptions.TemporaryOptions.SecondRangeSave));
					// A single-area, single-row range cannot be split into header and data, so the
					// header option is disabled.
					cbSecondRangeHasHeader.Enabled = ((ActionProcess.SecondSource.BaseRange.Areas.Count != 1) || (ActionProcess.SecondSource.BaseRange.Rows.Count != 1));
				} catch {
					ActionProcess.SecondSource.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;
				}
			} else
				ActionProcess.SecondSource.RangeSheet = adxExcelUtils.Application.ActiveSheet as Excel.Worksheet;

			// Enforce to select a different sheet
			if (adxWorksheetUtils.SameWorksheet(ActionProcess.FirstSource.RangeSheet, ActionProcess.SecondSource.RangeSheet)
				&& (nextSheetNode != null))
			{
				// Select a second sheet by the found node
				Excel.Workbooks xlWorkbooks = adxExcelUtils.Application.Workbooks;
				// The workbook and sheet are found by the names stored in the chosen node and its
				// parent.
				Excel.Workbook xlWorkbook = xlWorkbooks[nextSheetNode.ParentNode.GetValue(sheetsTreeColumn)];
				Excel.Sheets xlSheets = xlWorkbook.Worksheets;
				ActionProcess.SecondSource.RangeSheet = xlSheets[nextSheetNode.GetValue(sheetsTreeColumn)] as Excel.Worksheet;

				// Only the intermediate COM objects are released; the worksheet stays in use as
				// RangeSheet.
				adxUtils.ReleaseComObject(xlWorkbook); xlWorkbook = null;
				adxUtils.ReleaseComObject(xlSheets); xlSheets = null;
				adxUtils.ReleaseComObject(xlWorkbooks); xlWorkbooks = null;
			}
			trSecondRange.FocusedNodeChanged += trSecondRange_FocusedNodeChanged;

			ThemeColorHelper.ApplyThemeColors(edUpdatedValuesColor);
		}

		#region Wizard navigation
		private void DisconnectButtonHandlers() {
			// Delegate.RemoveAll compares target and method, so a new delegate removes every
			// earlier copy from the chain.
			btnNextClickHandler = (EventHandler)Delegate.RemoveAll(btnNextClickHandler, new EventHandler(internalNextClick));
			btnBackClickHandler = (EventHandler)Delegate.RemoveAll(btnBackClickHandler, new EventHandler(internalBackClick));
			btnFinishClickHandler = (EventHandler)Delegate.RemoveAll(btnFinishClickHandler, new EventHandler(internalFinishClick));
		}

		private void ConnectButtonHandlers() {
			// Clearing first means repeated calls leave each handler subscribed exactly once.
			DisconnectButtonHandlers();

			btnNextClickHandler += internalNextClick;
			btnBackClickHandler += internalBackClick;
			btnFinishClickHandler += internalFinishClick;
		}

		/// <summary>
		/// Rebuilds the tree with one node per open workbook and child nodes only for visible,
		/// ordinary worksheets; a workbook node is added even if none qualify. Excel collections
		/// are 1-based, and each COM object is released in a finally block.
		/// </summary>
		private void FillSheetsTree(TreeList ATree) {
			object xlObject = null;
			Excel.Worksheet xlWorksheet = null;
			Excel.Workbook xlWorkbook = null;
			Excel.Workbooks xlWorkbooks = null;
			Excel.Sheets xlSheets = null;
			TreeListNode ndBook = null;
			TreeListNode ndSheet = null;

			xlWorkbooks = adxExcelUtils.Application.Workbooks;

			// Batches node creation until EndUnboundLoad in the outer finally, which also runs if
			// Excel throws.
			ATree.BeginUnboundLoad();
			try {
				ATree.Nodes.Clear();

				for (int bookIndex = 1; bookIndex <= xlWorkbooks.Count; bookIndex++) {
					xlWorkbook = xlWorkbooks[bookIndex];
					xlSheets = xlWorkbook.Worksheets;
					try {
						ndBook = ATree.AppendNode(new object[] { xlWorkbook.Name }, -1);
						ndBook.ImageIndex = mtwWizard.WorkbookImageIndex;
						ndBook.SelectImageIndex = mtwWizard.WorkbookImageIndex;

						for (int sheetIndex = 1; sheetIndex <= xlSheets.Count; sheetIndex++) {
							xlObject = xlSheets[sheetIndex];
							// The sheets collection may yield objects that are not worksheets;
							// those give null and are skipped.
							xlWorksheet = xlObject as Excel.Worksheet;
							try {
								if (xlWorksheet != null && xlWorksheet.Visible == Excel.XlSheetVisibility.xlSheetVisible && 
									xlWorksheet.Type == Excel.XlSheetType.xlWorksheet)
								{
									ndSheet = ATree.AppendNode(new object[] { xlWorksheet.Name }, ndBook);
									ndSheet.ImageIndex = mtwWizard.WorksheetImageIndex;
									ndSheet.SelectImageIndex = mtwWizard.WorksheetImageIndex;
								}
							} finally {
								// xlWorksheet refers to the same object as xlObject, so only
								// xlObject is released.
								xlWorksheet = null;
								adxUtils.ReleaseComObject(xlObject);
								xlObject = null;
							}
						}
					} finally {
						adxUtils.ReleaseComObject(xlSheets);
						xlSheets = null;
						adxUtils.ReleaseComObject(xlWorkbook);
						xlWorkbook = null;
					}
				}

			} finally {
				adxUtils.ReleaseComObject(xlWorkbooks);
				xlWorkbooks = null;
				ATree.EndUnboundLoad();
			}
		}

		#endregion Wizard navigation
	}
}
