/*
 * Drives the wizard's page flow and the Excel range-picking dialogs. Moving forward through the
 * tab pages fires pcMain_SelectedPageChanging, which validates the page being left and cancels the
 * move on a warning. pcMain_SelectedPageChanged then fills the new page's defaults from
 * ActionProcess and the RangeChanged/KeyColumnsChanged flags. Those flags are set when a range
 * address is accepted and cleared once a later page has rebuilt its controls. Excel COM objects
 * taken for a step are released in finally blocks, which also reset the Excel cursor to the
 * north-west arrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ObroVik.AddIns.XLMergeTables.Controls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLMergeTables.Actions;
using MTWLoader;
using Excel;
using ExcelTemplates;
using System.ComponentModel.Design;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using AblebitsSP;
using DevExpress.XtraEditors.Repository;
using System.Diagnostics;
using DevExpress.XtraTab;
using System.Drawing;
using System.Threading;
using ObroVik.AddIns.Common.Windows;
using System.Timers;
using ObroVik.AddIns.XLMergeTables.MTWLoader;
using System.Reflection;

namespace ObroVik.AddIns.XLMergeTables.Forms
{
    internal partial class mtwWizard : XtraForm
    {
        //------------
        // Input data
        //------------
        private static void CheckInputData()
        {
            // Checks that the active sheet is not protected and that the current selection has a
            // readable CurrentRegion. Either failure surfaces as an EAdxExcelAddinWarning, and the
            // message on protected sheets depends on whether Excel is 2007 or later. The outer
            // finally always releases the three COM references and restores the cursor, even after
            // a throw.
            Excel.Range activeRange = null;
            Excel.Range currentRegion = null;
            Excel.Worksheet activeSheet = null;

            try
            {
                activeSheet = (Excel.Worksheet)adxExcelUtils.Application.ActiveSheet;

                // Check worksheet protection
                if (activeSheet.ProtectContents)
                {
                    throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= ExcelApplicationVersion.Excel2007 ?
                        "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
                        "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                }

                // Check selected cells
                try
                {
                    // Casting Selection to Range or reading CurrentRegion throws when the
                    // selection is not a cell range, for example a chart or shape. That error is
                    // turned into the "select a single cell" warning.
                    activeRange = (Excel.Range)adxExcelUtils.Application.Selection;
                    currentRegion = activeRange.CurrentRegion;
                }
                catch
                {
                    throw new EAdxExcelAddinWarning(
                        "Merge Tables Wizard cannot process this selection!\nSelect a single cell within a data range and try again.");
                }
            }
            finally
            {
                adxUtils.ReleaseComObject(activeSheet);
                adxUtils.ReleaseComObject(activeRange);
                adxUtils.ReleaseComObject(currentRegion);

                adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
            }
        }

        #region Show dialogs under controls

        /// <summary>
        /// Computes where the InputBox should appear. Left and Top hold the control's position in
        /// points relative to the XLDESK child of Excel's main window. Top is measured from the
        /// control's bottom edge plus 5 pixels, so the box opens just below it. Only Left and Top
        /// carry results; Right is zeroed and not recomputed.
        /// </summary>
        internal void CalcPosition(Control Ctrl, ref WinAPI.RECT R)
        {
            R.Left = 0;
            R.Right = 0;
            PointF pt = new PointF(1, 1);
            IntPtr xlDeskPTR = IntPtr.Zero;


            // When the XLDESK window is not found, R is not filled by GetWindowRect, so the
            // offsets below are measured from whatever R already holds.
            xlDeskPTR = WinAPI.FindWindowEx(adxExcelUtils.Application.MainWindowHandle, IntPtr.Zero, "XLDESK", IntPtr.Zero);

            if (xlDeskPTR != IntPtr.Zero)
            {
                WinAPI.GetWindowRect(xlDeskPTR, out R);
            }

            System.Drawing.Graphics g = Ctrl.CreateGraphics();
            try
            {
                // Pixels per point is the DPI divided by 72. At 96 DPI this is 1.333, so a control
                // 400 px to the right of the desk edge gives R.Left = 400 / 1.333 = 300.
                pt.X = (float)(g.DpiX / 72);
                pt.Y = g.DpiY / 72;
            }
            finally
            {
                g.Dispose();
            }

            WinAPI.RECT rectControl = new WinAPI.RECT();
            WinAPI.GetWindowRect(Ctrl.Handle, out rectControl);

            // Math.Truncate drops the fraction rather than rounding, so 299.9 becomes 299.
            R.Left = (int)Math.Truncate((rectControl.Left - R.Left) / pt.X);
            R.Top = (int)Math.Truncate((rectControl.Bottom - R.Top + 5) / pt.Y);
        }

        /// <summary>
        /// Shows Excel's InputBox in range mode with ARangeAddress as the default and writes the
        /// chosen address back into it. Returns false when the user cancels, which InputBox reports
        /// as the boolean False. Any other non-range return value throws EAdxExcelAddinException.
        /// The wizard form is hidden while the box is open and shown again afterwards.
        /// </summary>
        internal bool ShowRangeSelectDialog(ref string ARangeAddress, Control AUnderControl, string AMessageText, bool AExternalAddress, bool ASelectCurrentRegion)
        {
            bool result = true;
            Excel.XlReferenceStyle refStyle = adxExcelUtils.Application.ReferenceStyle;

            // Let's expand range if needed
            if (ASelectCurrentRegion && string.IsNullOrEmpty(ARangeAddress))
            {
                try
                {
                    // Only runs when the caller asks for the current region and no address was
                    // given. The auto-expanded selection is always written as a local,
                    // non-external address. Any failure here, including a null selection, is
                    // reported with the protected-sheet warning.
                    ARangeAddress = AutoExpandRange(adxExcelUtils.Application.Selection as Excel.Range)
                        .get_AddressLocal(true, true, refStyle, false, Type.Missing);
                }
                catch
                {
                    throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= ExcelApplicationVersion.Excel2007 ?
                        "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
                        "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                }
            }

            // Move InputBox to a convenient position
            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
            WinAPI.RECT R = new WinAPI.RECT();
            CalcPosition(AUnderControl, ref R);

            // Choose Range
            IntPtr currentForegroundWindow = WinAPI.GetFocus();
            System.Timers.Timer hideFormTimer = null;
            object selectedRange = null;
            try
            {
                //hide dialog when InputBox is shown
                hideFormTimer = new System.Timers.Timer(50);
                // Polls every 50 ms until the InputBox window is active, then hides the wizard.
                hideFormTimer.Elapsed += new ElapsedEventHandler(hideFormTimer_Elapsed);
                // SynchronizingObject marshals Elapsed onto the form's thread, so the handler may
                // set Visible.
                hideFormTimer.SynchronizingObject = this;
                hideFormTimer.Start();

                // This call blocks until the user confirms or cancels. Meanwhile the timer hides
                // the form.
                selectedRange = adxExcelUtils.Application.InputBox(AMessageText, "Merge Tables Wizard for Microsoft Excel", ARangeAddress,
                    R.Left, R.Top, Type.Missing, Type.Missing, 8 /*type of Type = Excel.Range*/);
            }
            finally
            {
                if (hideFormTimer != null)
                {
                    hideFormTimer.Dispose();
                }

                // Visible is restored whether or not the timer ever hid the form. Focus is
                // returned to the window that had it before the InputBox. Excel's main window is
                // left disabled when the method returns.
                Visible = true;

                WinAPI.SetFocus(currentForegroundWindow);
                WinAPI.EnableWindow(adxExcelUtils.Application.MainWindowHandle, false);
                adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
            }

            if ((selectedRange != null) && (selectedRange is Excel.Range))
            {
                Excel.Range resultRange = selectedRange as Excel.Range;
                if (resultRange != null)
                {
                    try
                    {
                        // A range with zero rows and zero columns is treated as an empty choice
                        // and clears the address rather than formatting it.
                        if ((resultRange.Rows.Count == 0) && (resultRange.Columns.Count == 0))
                        {//empty range has been selected
                            ARangeAddress = "";
                        }
                        else
                        {
                            // AExternalAddress only affects the address returned from the user's
                            // pick. It does not affect the auto-expanded default above.
                            ARangeAddress = resultRange.get_AddressLocal(true, true, refStyle, AExternalAddress, Type.Missing);
                        }
                    }
                    finally
                    {
                        // The returned Range is a COM object owned here, so it is released once
                        // its address has been read.
                        adxUtils.ReleaseComObject(resultRange);
                    }
                }
            }
            else if ((selectedRange != null) && (selectedRange is bool) && ((bool)selectedRange == false))
            {
                result = false;
            }
            else
            {
                throw new EAdxExcelAddinException("Application.InputBox has returned value of unexpected type.");
            }

            return result;
        }

        /// <summary>
        /// Timer callback for ShowRangeSelectDialog. It compares the class name of the currently
        /// active window with the dialog class name, ignoring case. On the first match it stops the
        /// timer, so the form is hidden only once per dialog.
        /// </summary>
        void hideFormTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            string windowClassName = WinAPI.GetClassName(WinAPI.GetActiveWindow());
            if (String.Equals(windowClassName, "bosa_sdm_XL9", StringComparison.InvariantCultureIgnoreCase))
            {
                (sender as System.Timers.Timer).Stop();
                this.Visible = false;
            }
        }
     

        #endregion

        #region Event Handlers
        /// <summary>
        /// Moves keyboard focus to the clicked control. Without this, clicking the key-column list
        /// would not take focus away from another control.
        /// </summary>
        private void tblKeyColumns_MouseClick(object sender, MouseEventArgs e)
        {
            Control AControl = sender as Control;
            AControl.Focus();
        }

        /// <summary>
        /// Level-0 nodes of the second-range tree are the workbook rows, as FindSheetNode relies
        /// on, and they are drawn in bold. A new Font is built from the current one on every
        /// styling call.
        /// </summary>
        private void trSecondRange_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// One possible target for btnNextClickHandler: advances to the next page.
        /// </summary>
        void internalNextClick(object sender, EventArgs e)
        {
            GotoNextPage();
        }

        /// <summary>
        /// Runs whatever delegate is currently stored in btnNextClickHandler, or does nothing when
        /// it is null. This lets the button's action be swapped without rewiring the Click event.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (btnNextClickHandler != null)
            {
                btnNextClickHandler(sender, e);
            }
        }

        /// <summary>
        /// One possible target for btnBackClickHandler: goes back one page.
        /// </summary>
        void internalBackClick(object sender, EventArgs e)
        {
            GotoPrevPage();
        }

        /// <summary>
        /// Same indirection as btnNext_Click, through btnBackClickHandler.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            if (btnBackClickHandler != null)
            {
                btnBackClickHandler(sender, e);
            }
        }

        /// <summary>
        /// The stop button only interrupts work on the finish page. On any other page it has no
        /// effect.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            if (pcMain.SelectedTabPage == tsFinish)
            {
                ActionProcess.InterruptSearch();
            }
        }

        /// <summary>
        /// One possible target for btnFinishClickHandler: starts processing the data.
        /// </summary>
        void internalFinishClick(object sender, EventArgs e)
        {
            Processdata();
        }

        /// <summary>
        /// Same indirection as btnNext_Click, through btnFinishClickHandler.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            if (btnFinishClickHandler != null)
            {
                btnFinishClickHandler(sender, e);
            }
        }

        #endregion

        #region Starting URLS
        /// <summary>
        /// Opens the link's LinkData with the shell, which must be a string. Links without data are
        /// ignored.
        /// </summary>
        void lblHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Link.LinkData != null)
            {
                Process.Start((string)e.Link.LinkData);
            }
        }
        #endregion

        #region Help

        private void ShowHelp()
        {
            // Opens the product help file at the path kept in Consts.
            adxHtmlHelp.ShowHelp(Consts.ProductHelpFilePath);
        }

        #endregion

        #region Registration

        // Registration
        private static void ShowBuyProductPage()
        {
            // Opens the fixed purchase page through the shell's default handler.
            Process.Start("http://www.vendor.example/purchase/index.php?r1=purchase&r2=mtw&r3=about");
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            ShowBuyProductPage();
        }

        private void btnEnterCode_Click(object sender, EventArgs e)
        {
            ActivateProduct();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Base text for the window title. GetFormattedWindowTitle decorates it for each page.
        /// </summary>
        public string WizardWindowTitle { get; set; }

        /// <summary>
        /// Moves the step-indicator image level with the label mapped to the selected page in
        /// arrTabPageLabels, then updates the title. Pages without a label keep the image where it
        /// is but still get a new title. ResumeLayout(false) re-enables layout without forcing an
        /// immediate pass.
        /// </summary>
        private void Wizard_RefreshCaption(XtraTabPage ASelectedPage)
        {
            LabelControl LabelCaption = arrTabPageLabels[ASelectedPage] as LabelControl;
            if (LabelCaption != null)
            {
                StepNamesPanel.SuspendLayout();
                CurrentStepIndicatorImage.Location = new System.Drawing.Point(CurrentStepIndicatorImage.Location.X, LabelCaption.Location.Y);
                StepNamesPanel.ResumeLayout(false);
            }
            Text = GetFormattedWindowTitle(ASelectedPage);
        }

        /// <summary>
        /// Pages whose TabIndex lies strictly between the welcome and result-options pages get
        /// "title: page text". For example, title "Wizard" and page text "Key columns" give
        /// "Wizard: Key columns". The result-options page gets "title: Final step", and every other
        /// page gets the bare title. A null WizardWindowTitle is formatted as empty text.
        /// </summary>
        private string GetFormattedWindowTitle(XtraTabPage tabPage)
        {
            string result = null;

            if (tabPage == tsWelcome)
            {
                result = string.Format("{0}", WizardWindowTitle);
            }
            else if (tabPage.TabIndex > tsWelcome.TabIndex && tabPage.TabIndex < tsResultOptions.TabIndex)
            {
                result = string.Format("{0}: {1}", WizardWindowTitle, tabPage.Text);
            }
            else if (tabPage == tsResultOptions)
            {
                result = string.Format("{0}: Final step", WizardWindowTitle);
            }
            else
            {
                result = string.Format("{0}", WizardWindowTitle);
            }

            return result ?? ""; 
        }

        private void FillSingleRangeInfoCaptions(xlRange ARangeSource)
        {
            StringBuilder keyColumns = new StringBuilder();

            List<xlColumnListItem> KeyColumns = ARangeSource.RangeColumns.KeyColumns;
            List<String> KeyColumnRows = new List<string>();
            
            int ITEMS_DISPLAYED_COUNT = 12;

            for (int i = 0; i < KeyColumns.Count; i++ )
            {
                if (i >= ITEMS_DISPLAYED_COUNT)
                {
                    break;
                }     
                KeyColumnRows.Add(String.Format(" {0}. {1}", (i + 1), KeyColumns[i].ColumnName));
            }

            if (KeyColumns.Count > ITEMS_DISPLAYED_COUNT)
            {
                // Overwrites the last two of the 12 collected lines, so only 10 names remain
                // visible when the list is cut.
                KeyColumnRows[KeyColumnRows.Count - 2] = "     ·····";          
                KeyColumnRows[KeyColumnRows.Count - 1] = string.Format("TOTAL - {0} Columns", ARangeSource.RangeColumns.KeyColumns.Count);
            }

            StringBuilder sb = new StringBuilder();
            foreach(string item in KeyColumnRows)
            {
                sb.AppendLine(item);
            }            
            keyColumns.Append(sb.ToString());

            lblSingleRangeKeyColumns.Text = keyColumns.ToString();
        }

        /// <summary>
        /// Refills the action choices for lookup columns. "Update values in" is offered only when
        /// the master table has at least one non-key column to update. With 5 columns all marked as
        /// keys, only None and AddToTheEnd remain.
        /// </summary>
        private void FillActionTypeComboBox()
        {
            ComboBoxItemCollection collection = ActionTypeRepositoryItemComboBox.Items;
            collection.BeginUpdate();
            try
            {
                collection.Clear();

                collection.Add(ColumnActionType.None);
                collection.Add(ColumnActionType.AddToTheEnd);

                if (ActionProcess.FirstSource.RangeColumns.KeyColumns.Count < ActionProcess.FirstSource.RangeColumns.Count)
                {
                    collection.Add(ColumnActionType.UpdateValuesIn);
                }
            }
            finally
            {
                collection.EndUpdate();
            }
        }

        /// <summary>
        /// Refills the master-column picker with a "- None -" entry first, followed by every
        /// non-key master column in RangeColumns order. Key columns are left out because they
        /// cannot be update targets.
        /// </summary>
        private void FillUpdatedMasterColumnsCombobox()
        {
            ComboBoxItemCollection newCollection = firstRangeRepositoryItemComboBox.Items;
            newCollection.BeginUpdate();
            try
            {
                newCollection.Clear();
                newCollection.Add("- None -");
                foreach (xlColumnListItem col in ActionProcess.FirstSource.RangeColumns)
                {
                    if (!col.IsKeyColumn)
                    {
                        newCollection.Add(col);
                    }
                }
            }
            finally
            {
                newCollection.EndUpdate();
            }
        }
        /// <summary>
        /// Reads the sheet and workbook names and releases the parent Workbook COM object straight
        /// away. The lookup itself then works only on strings.
        /// </summary>
        private TreeListNode FindSheetNode(Excel.Worksheet sheet)
        {
            string worksheetName = sheet.Name;
            Excel.Workbook workbook = (Excel.Workbook)(sheet as Excel._Worksheet).Parent;
            string workbookName = workbook.Name;
            adxUtils.ReleaseComObject(workbook);
            workbook = null;
            return FindSheetNode(workbookName, worksheetName);
        }
        
        /// <summary>
        /// Workbook nodes sit at level 0 and worksheet nodes are their children, both matched on
        /// sheetsTreeColumn with case-sensitive equality. Returns the first matching worksheet
        /// node, or null when either name is absent.
        /// </summary>
        private TreeListNode FindSheetNode(string workbookName, string worksheetName)
        {
            foreach (TreeListNode workbookNode in trSecondRange.Nodes)
            {
                if ((workbookNode.Level == 0) && ((string)workbookNode.GetValue(sheetsTreeColumn) == workbookName))
                {
                    foreach(TreeListNode worksheetNode in workbookNode.Nodes)
                    {
                        if ((string)worksheetNode.GetValue(sheetsTreeColumn) == worksheetName)
                        {
                                return worksheetNode;
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        #region TabPage PageChanged Events
        /// <summary>
        /// Sets up the page just entered from ActionProcess state. The RangeChanged and
        /// KeyColumnsChanged flags are cleared here, so dependent controls are rebuilt once per
        /// change rather than on every visit. RefreshButtons runs for every page, the welcome page
        /// included.
        /// </summary>
        private void pcMain_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            Wizard_RefreshCaption(e.Page);
            if (e.Page != tsWelcome)
            {
                if (e.Page == tsSelectFirstRange)
                {
                    #region SetDefault firstRange
                    // The backup checkbox is reset from the saved options on every visit to this
                    // page.
                    cbCreateBackupWorksheet.Checked = Options.WorkseetBackupCopy;

                    // An empty editor means no master range has been chosen yet, so a default is
                    // derived from the selection. Otherwise the stored base range is reselected in
                    // Excel.
                    if (string.IsNullOrEmpty(edFirstRange.Text))
                    {
                        if ((adxExcelUtils.Application.ActiveSheet as Excel.Worksheet).ProtectContents)
                        {
                            throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= ExcelApplicationVersion.Excel2007 ?
                                "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." :
                                "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                        }
                        Excel.Range currentRegion = null;
                        Excel.Range currSelection = null;
                        try
                        {
                            // Load default range
                            currSelection = adxExcelUtils.Application.Selection as Excel.Range;
                            // The selection is expanded to a table, written into the editor as a
                            // local non-external address, and selected in Excel.
                            currentRegion = AutoExpandRange(currSelection);
                            edFirstRange.Text = currentRegion.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);
                            currentRegion.Select();
                            // A filtered source turns on "filtered rows only" and shows its panel.
                            // The auto-select tip appears only when the range is unfiltered and is
                            // still a single cell after expansion.
                            ActionProcess.Options.ProcessFilteredRowsOnly = adxRangeUtils.IsRangeFiltered(currentRegion);
                            ProcessFilteredOnlyPanel.Visible = ActionProcess.Options.ProcessFilteredRowsOnly;
                            AutoSelectTableTipPanel.Visible = !ProcessFilteredOnlyPanel.Visible && adxRangeUtils.IsSingleCellRange(currentRegion);
                        }
                        finally
                        {
                            adxUtils.ReleaseComObject(currentRegion);
                            currentRegion = null;
                            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }
                    }
                    else
                    {
                        if (ActionProcess.FirstSource.BaseRange != null)
                        {
                            adxRangeUtils.RangeSelect(ActionProcess.FirstSource.BaseRange);
                        }
                    }
                    ActiveControl = edFirstRange;
                    #endregion
                }
                else if (e.Page == tsSelectSecondRange)
                {
                    #region SetDefault secondRange

                    // Focuses the first tab-stop control on the page.
                    e.Page.SelectNextControl(null, true, true, false, true);

                    // Only applies once a lookup sheet is known. That sheet is activated and its
                    // tree node expanded, focused and scrolled into view.
                    if (ActionProcess.SecondSource.RangeSheet != null)
                    {
                        adxWorksheetUtils.Activate(ActionProcess.SecondSource.RangeSheet);
                        TreeListNode tlNode = FindSheetNode(ActionProcess.SecondSource.RangeSheet);
                        if (tlNode != null)
                        {
                            tlNode.ParentNode.ExpandAll();
                            tlNode.Selected = true;
                            tlNode.TreeList.FocusedNode = tlNode;
                            tlNode.TreeList.MakeNodeVisible(tlNode);
                        }

                        RangeRec oldValue = new RangeRec();
                        try
                        {
                            // Show Second Range Selection

                            oldValue.RangeAddress = adxRangeUtils.CompileFullAddress(ActionProcess.SecondSource.RangeSheet, edSecondRange.Text);
                            // Reselects the address from the editor on the stored sheet. An
                            // EAdxExcelUtilsException with ErrorCode 3 is ignored and leaves
                            // nothing selected. Any other code is rethrown.
                            oldValue.Range = adxRangeUtils.RangeByAddressLocal(oldValue.RangeAddress);
                            oldValue.Range.Select();
                        }
                        catch (EAdxExcelUtilsException ex)
                        {
                            if (ex.ErrorCode != 3)
                            {
                                throw;
                            }
                        }
                        finally
                        {
                            adxUtils.ReleaseComObject(oldValue.Range);
                            oldValue.Range = null;
                        }

                    }

                    #endregion
                }
                else if (e.Page == tsKeyColumns)
                {
                    #region SetDefault tsKeyColumns

                    // The header checkboxes are disabled when the data lies in a list object. For
                    // the lookup table, they are also disabled when its base range is one area of
                    // one row. For example, a lookup range A5:F5 leaves the lookup checkbox
                    // disabled.
                    cbFirstRangeHasHeader.Enabled = !adxRangeUtils.HasListObject(ActionProcess.FirstSource.DataRange);
                    cbSecondRangeHasHeader.Enabled = !adxRangeUtils.HasListObject(ActionProcess.SecondSource.DataRange) &&
                        ((ActionProcess.SecondSource.BaseRange.Areas.Count != 1) || (ActionProcess.SecondSource.BaseRange.Rows.Count != 1));

                    if (ActionProcess.SecondSource.RangeChanged)
                    {
                        // A new lookup range resets its header checkbox from the detected header
                        // row and unchecks every key column. Selections made for the old range
                        // therefore do not carry over.
                        ActionProcess.SecondSource.RangeChanged = false;

                        cbSecondRangeHasHeader.Checked = ActionProcess.SecondSource.HasHeaderRow;
                        tblKeyColumns_SetAllColumnsChecked(false);
                    }


                    if (ActionProcess.FirstSource.RangeChanged)
                    {
                        // A new master range resets its header checkbox and refreshes the count
                        // labels and auto-detect button.
                        ActionProcess.FirstSource.RangeChanged = false;

                        cbFirstRangeHasHeader.Checked = ActionProcess.FirstSource.HasHeaderRow;
                        RefreshRange1CountLabels();
                        RefreshAutoDetectButtonState();
                    }

                    // Focuses the first key-column row when nothing is focused yet.
                    if (tblKeyColumns.FocusedNode == null && tblKeyColumns.Nodes.Count > 0)
                    {
                        TreeListNode firstNode = tblKeyColumns.Nodes.FirstNode;
                        firstNode.TreeList.MakeNodeVisible(firstNode);
                        firstNode.Selected = true;
                        firstNode.TreeList.FocusedNode = firstNode;
                    }
                    ActiveControl = tblKeyColumns;
                    #endregion
                }
                else if (e.Page == tsDisplayColumns)
                {
                    #region SetDefault tsDisplayColumns
                    // Both combo lists are rebuilt on every visit, because the master columns or
                    // key columns may have changed since the last visit.
                    FillUpdatedMasterColumnsCombobox();
                    FillActionTypeComboBox();

                    // After key columns change, every display column is checked again and the row
                    // filter is reset to its first entry. Sorting is off while rows are checked
                    // and is then restored to ascending before the first node is focused.
                    if (KeyColumnsChanged)
                    {
                        KeyColumnsChanged = false;

                        colActionActionType.SortOrder = System.Windows.Forms.SortOrder.None;
                        cmbShowRowsByType.SelectedIndex = 0;
                        tblDisplayColumns_SetAllColumnsChecked(true);

                        colActionActionType.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                        tblDisplayColumnsRange2_FocusFirstNode();
                    }

                    ActiveControl = tblDisplayColumnsRange2;
                    #endregion
                }
                else if (e.Page == tsResultOptions)
                {
                    #region SetDefault resultOptions
                    cbChangeUpdatedValuesColor.Checked = ActionProcess.Options.ChangeUpdatedValuesColor;
                    cbInsertUpdateStatusColumn.Checked = ActionProcess.Options.InsertUpdateStatusColumn;
                    // A filtered master table cannot take appended rows, so "add new rows" is both
                    // disabled and unchecked in that case.
                    cbAddNewRows.Enabled = !adxRangeUtils.IsRangeFiltered(ActionProcess.FirstSource.DataRange); 
                    cbAddNewRows.Checked = !adxRangeUtils.IsRangeFiltered(ActionProcess.FirstSource.DataRange) && ActionProcess.Options.AddNewRowsToTheEnd;

                    // Update-related options make sense only when at least one lookup column
                    // updates the master table. Without one, they are disabled and the
                    // clear-colour option is unchecked.
                    bool hasUpdatedColumns = tblDisplayColumns_GetRange2HasUpdatedColumns();
                    cbChangeUpdatedValuesColor.Enabled = hasUpdatedColumns;
                    edUpdatedValuesColor.Enabled = hasUpdatedColumns;
                    cbUpdateWithNonEmptyValues.Enabled = hasUpdatedColumns;
                    cbUpdateOnlyEmptyMasterTableValues.Enabled = hasUpdatedColumns;
                    cbUpdateWithNonEmptyValues.Checked = ActionProcess.Options.UpdateWithNonEmptyValues;
                    cbUpdateOnlyEmptyMasterTableValues.Checked = ActionProcess.Options.UpdateOnlyEmptyMasterTableValues;
                    
                    cbClearColorOfNonUpdatedCells.Enabled = hasUpdatedColumns;
                    cbClearColorOfNonUpdatedCells.Checked = hasUpdatedColumns && ActionProcess.Options.ClearColorOfNonUpdatedCells;

                    edUpdatedValuesColor.Color = Options.UpdatedValuesColor;

                    e.Page.SelectNextControl(null, true, true, false, true);
                    #endregion
                }
                else if (e.Page == tsFinish)
                {
                    #region SetDefault finish
                    // The finish page shows the master table's key-column summary.
                    FillSingleRangeInfoCaptions(ActionProcess.FirstSource);
                    #endregion
                }
            }
            RefreshButtons();
        }


        /// <summary>
        /// Validates the page being left, but only when moving forward by TabIndex; going back
        /// skips every check. A validation exception cancels the change and focuses the control
        /// that needs fixing. Warnings and the utils error with code 3 are shown in a message box,
        /// and anything else is rethrown after cancelling.
        /// </summary>
        private void pcMain_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {

            var moveNext = e.Page.TabIndex > e.PrevPage.TabIndex;

            if (!moveNext) return;

            Control activeControl = null;
            try
            {
                if (e.PrevPage != tsWelcome)
                {
                    // The editor text replaces the stored address only when it differs, and only
                    // then is RangeChanged set. An unchanged address keeps its base range and
                    // column state.
                    if (e.PrevPage == tsSelectFirstRange)    
                    {
                        if (ActionProcess.FirstSource.RangeSheet != null)
                        {
                            adxWorksheetUtils.Activate(ActionProcess.FirstSource.RangeSheet);
                        }
                         
                        if (!StrUtils.Equals(ActionProcess.FirstSource.RangeAddress, edFirstRange.Text))
                        {
                            ActionProcess.FirstSource.RangeAddress = edFirstRange.Text;
                            ActionProcess.FirstSource.RangeChanged = true;
                        }
                        activeControl = edFirstRange;

                        Excel.Range sourceRange = null;
                        try
                        {
                            // The range is always validated, but SetBaseRange and selection run
                            // only after a change. This leaves the column data built from an
                            // earlier unchanged range intact.
                            sourceRange = adxRangeUtils.RangeByAddressLocal(ActionProcess.FirstSource.RangeAddress);
                            ActionProcess.ValidateSourceRange(sourceRange);
                            if (ActionProcess.FirstSource.RangeChanged)
                            {
                                ActionProcess.FirstSource.SetBaseRange(sourceRange);
                                ActionProcess.FirstSource.BaseRange.Select();                          
                            }
                        }
                        finally
                        {
                            sourceRange = null;
                            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }
                    }
                    else if (e.PrevPage == tsSelectSecondRange)
                    {
                        if (ActionProcess.SecondSource.RangeSheet != null)
                        {
                            adxWorksheetUtils.Activate(ActionProcess.SecondSource.RangeSheet);
                        }

                        // The lookup address is stored with its sheet attached via
                        // CompileFullAddress, so comparing it with the bare editor text would
                        // always differ.
                        if (!StrUtils.Equals(ActionProcess.SecondSource.RangeAddress, adxRangeUtils.CompileFullAddress(ActionProcess.SecondSource.RangeSheet, edSecondRange.Text)))
                        {
                            ActionProcess.SecondSource.RangeAddress = adxRangeUtils.CompileFullAddress(ActionProcess.SecondSource.RangeSheet, edSecondRange.Text);
                            ActionProcess.SecondSource.RangeChanged = true;
                        }

                        activeControl = edSecondRange;

                        Excel.Range checkedRange = null;
                        try
                        {
                            checkedRange = adxRangeUtils.RangeByAddressLocal(ActionProcess.SecondSource.RangeAddress);
                            
                            ActionProcess.ValidateSecondRange(checkedRange); 

                            if (ActionProcess.SecondSource.RangeChanged)
                            {
                                ActionProcess.SecondSource.SetBaseRange(checkedRange);
                                ActionProcess.SecondSource.BaseRange.Select();
                            }
                            // The overlap check runs on every forward move from this page, even
                            // when the lookup range did not change. A new master range could
                            // otherwise overlap an old lookup range unnoticed.
                            ActionProcess.ValidateRangeIntersected(ActionProcess.SecondSource.BaseRange, ActionProcess.FirstSource.BaseRange, "Master and Lookup tables must not overlap!");
                        }
                        finally
                        {
                            checkedRange = null;
                            adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
                        }
                    }
                    else if (e.PrevPage == tsKeyColumns)
                    {
                        activeControl = tblKeyColumns;
                        // Key-column and display-column pages delegate their checks to their own
                        // validate methods, which report problems by throwing.
                        tblKeyColumns_Validate();
                    }
                    else if (e.PrevPage == tsDisplayColumns)
                    {
                        activeControl = tblDisplayColumnsRange2;
                        tblDisplayColumns_Validate();
                    }
                    else if (e.PrevPage == tsResultOptions)
                    {
                        Excel.Worksheet ws1 = ActionProcess.FirstSource.DataRange.Worksheet; 
                        Excel.Workbook wb1 = ws1.Parent as Excel.Workbook;
                        // A workbook in Excel 97-2003 compatibility mode is rejected only when the
                        // master range cannot refer to the lookup range in a formula. In that case
                        // a warning with the workbook's name is thrown.
                        if (adxWorkbookUtils.Excel8CompatibilityMode(wb1) && !adxRangeUtils.CanReferToRangeInFormula(ActionProcess.FirstSource.DataRange, ActionProcess.SecondSource.DataRange))
                        {
                            throw new EAdxExcelAddinWarning(string.Format("Merge Tables Wizard can't process \"{0}\" workbook that is created in an earlier version of Excel(97-2003).\n\nTo process this workbook, please:\n- Close the wizard;\n- Use File->Info->Convert in Excel menu to convert the workbook;\n- Run the wizard again.", wb1.Name));
                        }
                        adxUtils.ReleaseComObject(wb1);
                        adxUtils.ReleaseComObject(ws1);
                    }
                }
            }
            catch (EAdxExcelAddinException ex)
            {
                // The control recorded for the failing page is refocused. An address editor gets
                // its text selected, and a tree list gets its first node focused if none is.
                if (activeControl != null)
                {
                    ActiveControl = activeControl;
                    if (activeControl is DevExpress.XtraEditors.ButtonEdit)
                    {
                        DevExpress.XtraEditors.ButtonEdit ed = activeControl as DevExpress.XtraEditors.ButtonEdit;
                        ed.SelectAll();
                    }
                    else if (activeControl is DevExpress.XtraTreeList.TreeList)
                    {
                        DevExpress.XtraTreeList.TreeList tl = activeControl as DevExpress.XtraTreeList.TreeList;
                        if (tl.FocusedNode == null)
                        {
                            tl.Nodes.FirstNode.Selected = true;
                            tl.FocusedNode = tl.Nodes.FirstNode;
                        }
                    }
                }
                // Cancelling happens before the message box, so the wizard stays on the page that
                // failed.
                e.Cancel = true;
                if (ex is EAdxExcelAddinWarning)
                {
                    MessageBoxHtml.Show(ex.Message, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    MessageBoxHtml.Show("Please select the valid range.", "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    throw;
                }
            }
            catch (Exception)
            {
                // Any other exception also cancels the change before propagating.
                e.Cancel = true;
                throw;
            }
        }

        private void pcMain_Selected(object sender, TabPageEventArgs e)
        {
        }
        #endregion
    }
}
