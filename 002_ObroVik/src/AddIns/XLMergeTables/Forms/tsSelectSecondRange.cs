using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
//
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
//
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables.Forms {
    /// <summary>
    /// The Merge Tables Wizard for Microsoft Excel - select second range frame.
    /// </summary>
    public partial class tsSelectSecondRange : DevExpress.XtraEditors.XtraUserControl {

        #region MyCode

        private mtwWizard owner;

        public tsSelectSecondRange(object wizard) {
            InitializeComponent();

            // The constructor goes on to use owner, so the wizard passed in has to be an
            // mtwWizard; any other object leaves owner null and the first owner call throws.
            if (wizard is mtwWizard){
                owner = (mtwWizard)wizard;
            }
            
            SuspendLayout();

            //
            Dock = System.Windows.Forms.DockStyle.Fill;
            //

            var icon = owner.GetResource("$this.Icon") as System.Drawing.Icon;
            if (icon != null)
                SelectSecondRangeTitleImage.Image = icon.ToBitmap();

            //
            // tsSelectSecondRange
            //
            trSecondRange.FocusedNodeChanged -= new FocusedNodeChangedEventHandler(trSecondRange_FocusedNodeChanged);
            //
            FillSheetsTree(trSecondRange);
            //
            trSecondRange.FocusedNodeChanged += new FocusedNodeChangedEventHandler(trSecondRange_FocusedNodeChanged);
            //
            
            //
            Initialize();
            //

            ApplyDefaultSkinStyle();

            ResumeLayout();
        }

        internal DevExpress.XtraEditors.ButtonEdit EditRangeControl {
            get {
                return edSecondRange;
            }
        }

        private void Initialize() {
            Actions.ActionProcess actionProcess = owner.ActionProcess;
            //
            TreeListNode sheetNode = FindSheetNode(actionProcess.FirstSource.RangeSheet);
            // Assumes the master sheet is listed in the tree. FindSheetNode returns null for a
            // sheet that is hidden or whose workbook window is hidden.
            TreeListNode workbookNode = sheetNode.ParentNode;
            TreeListNode secondNode = null, workbookAnotherNode = null;
            //
            if (workbookNode.Nodes.Count > 1) {
                secondNode = sheetNode.NextNode;
                if (secondNode == null)
                    secondNode = sheetNode.PrevNode;
            }
            //
            if (secondNode == null) {
                workbookAnotherNode = workbookNode.NextNode;
                if (workbookAnotherNode == null)
                    workbookAnotherNode = workbookNode.PrevNode;
                if ((workbookAnotherNode != null) && workbookAnotherNode.HasChildren) {
                    secondNode = workbookAnotherNode.FirstNode;
                }
            }
            //
            if (secondNode != null) {
                // The master sheet is hidden only when another sheet can take its place. Its
                // workbook stays visible while it lists another sheet; Count still includes the
                // hidden node, so a workbook with just that sheet gives 1 and is hidden.
                sheetNode.Visible = false;
                workbookNode.Visible = (workbookNode.Nodes.Count > 1);
            }
            //
            if (AppOptions.TemporaryOptions.SecondRangeSave != null) {
                // A stored range whose COM object no longer works falls back to the active sheet.
                // Text already written to the editor by then stays.
                try {
                    edSecondRange.Text = AppOptions.TemporaryOptions.SecondRangeSave.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, System.Type.Missing);
                    actionProcess.SecondSource.RangeSheet = AppOptions.TemporaryOptions.SecondRangeSave.Worksheet;
                    actionProcess.SecondSource.SetBaseRange(owner.AutoExpandRange(AppOptions.TemporaryOptions.SecondRangeSave));
                }
                catch {
                    actionProcess.SecondSource.RangeSheet = adxExcelUtils.Application.ActiveSheet as Worksheet;
                }
            }
            else {
                actionProcess.SecondSource.RangeSheet = adxExcelUtils.Application.ActiveSheet as Worksheet;
            }
            //
            if (adxWorksheetUtils.SameWorksheet(actionProcess.FirstSource.RangeSheet, actionProcess.SecondSource.RangeSheet) && (secondNode != null)) {
                //
                Excel.Workbooks workbooks = adxExcelUtils.Application.Workbooks;
                Excel.Workbook workbook = workbooks[secondNode.ParentNode.GetValue(sheetsTreeColumn)];
                Excel.Sheets worksheets = workbook.Worksheets;
                actionProcess.SecondSource.RangeSheet = worksheets[secondNode.GetValue(sheetsTreeColumn)] as Excel.Worksheet;
                //
                adxUtils.ReleaseComObject(workbook);
                adxUtils.ReleaseComObject(worksheets);
                adxUtils.ReleaseComObject(workbooks);
            }
            //
        }

        /// <summary>
        /// The Metro styling applies only when the application-wide default skin has this name.
        /// </summary>
        internal void ApplyDefaultSkinStyle() {
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL")
                ApplyMetroSkinStyle();
        }

        private void ApplyMetroSkinStyle() {
            adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, Width - 20);
            adxSkinXL.MetroSkin.ApplyTreelistAppearance(trSecondRange);
            BackColor = SelectSecondRangeMainPanel.BackColor;
        }

        private TreeListNode FindSheetNode(Excel.Worksheet sheet) {
            string worksheetName = sheet.Name;
            Excel.Workbook wb = (Excel.Workbook)sheet.Parent;
            string workbookName = wb.Name;
            adxUtils.ReleaseComObject(wb);
            wb = null;
            return FindSheetNode(workbookName, worksheetName);
        }

        private TreeListNode FindSheetNode(string workbookName, string worksheetName) {
            foreach (TreeListNode node1 in trSecondRange.Nodes) {
                if ((node1.Level == 0) && (((string)node1.GetValue(sheetsTreeColumn)) == workbookName)) {
                    foreach (TreeListNode node2 in node1.Nodes) {
                        if (((string)node2.GetValue(sheetsTreeColumn)) == worksheetName)
                            return node2;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The constructor calls this while FocusedNodeChanged is detached, so a focus change while
        /// nodes are appended activates no workbook and leaves SecondSource untouched.
        /// </summary>
        private void FillSheetsTree(TreeList ATree) {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try {
                //
                object item = null;
                Excel.Worksheet worksheet = null;
                Excel.Workbook workbook = null;
                Excel.Workbooks workbooks = null;
                Excel.Sheets sheets = null;
                Excel.Window window = null;
                //
                TreeListNode rootNode = null;
                TreeListNode childNode = null;
                //
                workbooks = adxExcelUtils.Application.Workbooks;
                //
                ATree.BeginUnboundLoad();
                try {
                    ATree.Nodes.Clear();
                    for (int i = 1; i <= workbooks.Count; i++) {
                        try {
                            workbook = workbooks[i];
                            // Only the first window decides whether a workbook is listed.
                            window = workbook.Windows[1];
                            if (window.Visible) {
                                sheets = workbook.Worksheets;
                                try {
                                    rootNode = ATree.AppendNode(new object[] { workbook.Name }, -1);
                                    rootNode.ImageIndex = 0;
                                    rootNode.SelectImageIndex = 0;
                                    for (int j = 1; j <= sheets.Count; j++) {
                                        item = sheets[j];
                                        worksheet = item as Excel.Worksheet;
                                        try {
                                            // -1 is xlSheetVisible, so hidden and very hidden
                                            // sheets are left out; chart sheets fail the cast or
                                            // the type test.
                                            if ((worksheet != null) && (((int)worksheet.Visible) == -1) && (((int)worksheet.Type) == (int)Excel.XlSheetType.xlWorksheet)) {
                                                childNode = ATree.AppendNode(new object[] { worksheet.Name }, rootNode);
                                                childNode.ImageIndex = 1;
                                                rootNode.SelectImageIndex = 1;
                                            }
                                        }
                                        finally {
                                            // worksheet is the same object as item, so only item
                                            // is released.
                                            worksheet = null;
                                            adxUtils.ReleaseComObject(item);
                                            item = null;
                                        }
                                    }
                                }
                                finally {
                                    adxUtils.ReleaseComObject(sheets);
                                    sheets = null;
                                }
                            }
                        }
                        finally {
                            if (window != null)
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(window);
                            adxUtils.ReleaseComObject(workbook);
                            workbook = null;
                        }
                    }
                }
                finally {
                    adxUtils.ReleaseComObject(workbooks);
                    workbooks = null;
                    // Runs in finally so a COM failure never leaves the tree inside an unbound
                    // load.
                    ATree.EndUnboundLoad();
                }
                //
            }
            finally {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        internal void OnSelectedChange() {
            Actions.ActionProcess actionProcess = owner.ActionProcess;
            //
            if (actionProcess.SecondSource.RangeSheet != null) {
                //
                adxWorksheetUtils.Activate(actionProcess.SecondSource.RangeSheet);
                //
                TreeListNode sheetNode = FindSheetNode(actionProcess.SecondSource.RangeSheet);
                if (sheetNode != null) {
                    sheetNode.ParentNode.ExpandAll();
                    sheetNode.Selected = true;
                    // Setting FocusedNode can raise FocusedNodeChanged, which may rewrite
                    // edSecondRange.Text from the Excel selection before the text is read below.
                    sheetNode.TreeList.FocusedNode = sheetNode;
                    sheetNode.TreeList.MakeNodeVisible(sheetNode);
                }
                //
                mtwWizard.RangeRec rangeRec = new mtwWizard.RangeRec();
                try {
                    rangeRec.RangeAddress = adxRangeUtils.CompileFullAddress(actionProcess.SecondSource.RangeSheet, edSecondRange.Text);
                    rangeRec.Range = adxRangeUtils.RangeByAddressLocal(rangeRec.RangeAddress);
                    rangeRec.Range.Select();
                }
                catch (EAdxExcelUtilsException ex) {
                    // Only error code 3 is tolerated here; any other EAdxExcelUtilsException
                    // propagates to the wizard.
                    if (ex.ErrorCode != 3) {
                        throw;
                    }
                }
                finally {
                    adxUtils.ReleaseComObject(rangeRec.Range);
                    rangeRec.Range = null;
                }
                //
            }
        }

        internal void OnSelectedChanging() {
            Actions.ActionProcess actionProcess = owner.ActionProcess;
            //
            if (actionProcess.SecondSource.RangeSheet != null)
                adxWorksheetUtils.Activate(actionProcess.SecondSource.RangeSheet);
            // RangeChanged is raised only when the compiled address differs, so an unchanged
            // address keeps the existing base range and selection.
            if (!StrUtils.Equals(actionProcess.SecondSource.RangeAddress, adxRangeUtils.CompileFullAddress(actionProcess.SecondSource.RangeSheet, edSecondRange.Text))) {
                actionProcess.SecondSource.RangeAddress = adxRangeUtils.CompileFullAddress(actionProcess.SecondSource.RangeSheet, edSecondRange.Text);
                actionProcess.SecondSource.RangeChanged = true;
            }
            //
            Excel.Range range = null;
            //
            try {
                //
                range = adxRangeUtils.RangeByAddressLocal(actionProcess.SecondSource.RangeAddress);
                //
                actionProcess.ValidateSecondRange(range);
                if (actionProcess.SecondSource.RangeChanged) {
                    //
                    actionProcess.SecondSource.SetBaseRange(range);
                    actionProcess.SecondSource.BaseRange.Select();
                    //
                }
                // The overlap check runs even when the address is unchanged.
                actionProcess.ValidateRangeIntersected(actionProcess.SecondSource.BaseRange, actionProcess.FirstSource.BaseRange, "Master and Lookup tables must not overlap!");
                //
            }
            finally {
                //
                range = null;
                //
                adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
                //
            }
        }

        private void trSecondRange_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            //
            if (e.Node == null)
                return;
            Excel.Workbooks workbooks = null;
            Excel.Workbook workbook = null;
            Excel.Sheets sheets = null;
            // worksheet is never released here, because it is kept as SecondSource.RangeSheet.
            Excel.Worksheet worksheet = null;
            object selectedRange = null;
            //
            try {
                //
                Actions.ActionProcess actionProcess = owner.ActionProcess;
                //
                switch (e.Node.Level) { 
                    case 0:
                        //
                        workbooks = adxExcelUtils.Application.Workbooks;
                        workbook = workbooks[e.Node.GetValue(sheetsTreeColumn)];
                        // The active sheet may be a chart sheet, in which case RangeSheet becomes
                        // null.
                        worksheet = workbook.ActiveSheet as Excel.Worksheet;
                        workbook.Activate();
                        actionProcess.SecondSource.RangeSheet = worksheet;
                        //
                        break;
                    case 1:
                        //
                        workbooks = adxExcelUtils.Application.Workbooks;
                        workbook = workbooks[e.Node.ParentNode.GetValue(sheetsTreeColumn)];
                        sheets = workbook.Worksheets;
                        worksheet = sheets[e.Node.GetValue(sheetsTreeColumn)] as Excel.Worksheet;
                        adxWorksheetUtils.Activate(worksheet);
                        actionProcess.SecondSource.RangeSheet = worksheet;
                        //
                        break;
                }
                //
                if ((!String.IsNullOrEmpty(edSecondRange.Text)) || (actionProcess.SecondSource.RangeSheet == null) || (actionProcess.FirstSource.RangeSheet == null) || (!adxWorksheetUtils.SameWorksheet(actionProcess.SecondSource.RangeSheet, actionProcess.FirstSource.RangeSheet))) {
                    //
                    selectedRange = adxExcelUtils.Application.Selection;
                    if (selectedRange is Excel.Range) {
                        Excel.Range range = selectedRange as Excel.Range;
                        Excel.Range cellRange = null;
                        try {
                            cellRange = owner.AutoExpandRange(range);
                            adxRangeUtils.RangeSelect(cellRange);
                            // Absolute address in local form, in the application's current A1 or
                            // R1C1 style.
                            edSecondRange.Text = cellRange.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, System.Type.Missing);
                        }
                        finally {
                            adxUtils.ReleaseComObject(cellRange);
                            cellRange = null;
                            // range is the same object as selectedRange, so the finally block only
                            // clears that reference.
                            adxUtils.ReleaseComObject(range);
                            range = null;
                        }
                    }
                    else
                        edSecondRange.Text = String.Empty;
                }
                //
            }
            catch (EAdxExcelAddinWarning ex) {
                // Only add-in warnings are shown to the user; other exceptions propagate.
                MessageBoxHtml.Show(ex.Message, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally {
                adxUtils.ReleaseComObject(sheets);
                sheets = null;
                adxUtils.ReleaseComObject(workbook);
                workbook = null;
                adxUtils.ReleaseComObject(workbooks);
                workbooks = null;
                selectedRange = null;
            }
        }

        private void secondRangeColumnsComboBox_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e) {
        }

        private void trSecondRange_MouseClick(object sender, MouseEventArgs e) {
            ((Control)sender).Focus();
        }

        /// <summary>
        /// Workbook rows are drawn bold, sheet rows in the normal font.
        /// </summary>
        private void trSecondRange_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e) {
            if (e.Node.Level == 0)
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, FontStyle.Bold);
        }

        #endregion

    }
}
