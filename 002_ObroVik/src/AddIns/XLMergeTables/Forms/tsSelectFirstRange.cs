/*
 * Wizard page where the user picks the range of the master (first) table in Excel.
 * OnSelectedChange either fills the range editor from the current selection, expanded by the owner
 * wizard, or re-selects the range already stored in the wizard's first source. The backup checkbox
 * writes the shared wizard options and is reloaded from them in OnSelectedChange. The owner wizard
 * captured in the constructor is used by the constructor and the event handlers.
 */
namespace ObroVik.AddIns.XLMergeTables.Forms
{
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.Common.XL;
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Windows.Forms;

    public class tsSelectFirstRange : XtraUserControl
    {
        private mtwWizard owner;
        private System.ComponentModel.IContainer components;
        private Panel SelectFirstRangeTitlePanel;
        private PictureBox SelectFirstRangeTitleImage;
        private LabelControl SelectFirstRangeTitleLabel;
        private PanelControl SelectFirstRangeMainPanel;
        private CheckEdit cbCreateBackupWorksheet;
        private ButtonEdit edFirstRange;
        private LabelControl lblSelectDataRange;
        private GroupControl ProcessFilteredOnlyPanel;
        private LabelControl ProcessFilteredOnlyLabel;
        private PanelControl AutoSelectTableTipPanel;
        private LabelControl AutoSelectTableTipLabel;
        private PictureBox AutoSelectTableTipImage;

        public tsSelectFirstRange(object wizard)
        {
            this.InitializeComponent();
            if (wizard is mtwWizard)
            {
                this.owner = (mtwWizard) wizard;
            }
            base.SuspendLayout();
            this.Dock = DockStyle.Fill;
            // The title image comes from the owner's resources; if no icon is found, the image is
            // left unset.
            System.Drawing.Icon icon = this.owner.GetResource("$this.Icon") as System.Drawing.Icon;
            if (icon != null)
            {
                this.SelectFirstRangeTitleImage.Image = icon.ToBitmap();
            }
            this.ApplyDefaultSkinStyle();
            base.ResumeLayout();
        }

        /// <summary>
        /// Exposes the range editor so code outside this page can work with its text and button.
        /// </summary>
        internal ButtonEdit EditRangeControl
        {
            get
            {
                return this.edFirstRange;
            }
        }

        internal void ApplyDefaultSkinStyle()
        {
            bool flag = UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL";
            // Under the Metro skin the checkbox moves 3 pixels left of the editor instead of 2,
            // which keeps its box aligned with the editor's edge.
            this.cbCreateBackupWorksheet.Left = this.edFirstRange.Left - (flag ? 3 : 2);
            if (flag)
            {
                this.ApplyMetroSkinStyle();
            }
        }

        private void ApplyMetroSkinStyle()
        {
            // Styles the page with a 10-pixel margin and a content width of the page width minus
            // 20.
            adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, base.Width - 20);
            this.BackColor = this.SelectFirstRangeMainPanel.BackColor;
        }

        private void cbCreateBackupWorksheet_CheckedChanged(object sender, EventArgs e)
        {
            // Writes straight into the shared options, so the choice is kept when the page is
            // left.
            this.owner.Options.WorkseetBackupCopy = ((CheckEdit) sender).Checked;
        }

        internal void OnSelectedChange()
        {
            // Setting Checked raises CheckedChanged, which writes the same value back to the
            // options, so reloading has no net effect on them.
            this.cbCreateBackupWorksheet.Checked = this.owner.Options.WorkseetBackupCopy;
            // An empty editor means no range has been chosen yet, so one is derived from Excel's
            // current selection.
            if (string.IsNullOrEmpty(this.edFirstRange.Text))
            {
                System.Windows.Forms.Application.DoEvents();
                mtwWizard.CheckWorksheetIsProtected(adxExcelUtils.Application.ActiveSheet as Worksheet);
                Range range = null;
                Range selection = null;
                try
                {
                    selection = adxExcelUtils.Application.Selection as Range;
                    range = this.owner.AutoExpandRange(selection);
                    // Writes the address in the application's own reference style (A1 or R1C1),
                    // with absolute row and column parts.
                    this.edFirstRange.Text = range.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);
                    range.Select();
                    this.owner.ActionProcess.Options.ProcessFilteredRowsOnly = adxRangeUtils.IsRangeFiltered(range);
                    this.ProcessFilteredOnlyPanel.Visible = this.owner.ActionProcess.Options.ProcessFilteredRowsOnly;
                    // Both notes sit at the same location, so the tip appears only when the
                    // filtered-rows note is hidden and the range is a single cell.
                    this.AutoSelectTableTipPanel.Visible = !this.ProcessFilteredOnlyPanel.Visible && adxRangeUtils.IsSingleCellRange(range);
                }
                finally
                {
                    // The finally block runs even if expansion or selection throws, so the range
                    // is released and the cursor is reset either way.
                    adxUtils.ReleaseComObject(range);
                    range = null;
                    adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
                }
            }
            else if (this.owner.ActionProcess.FirstSource.BaseRange != null)
            {
                adxRangeUtils.RangeSelect(this.owner.ActionProcess.FirstSource.BaseRange);
            }
            base.ActiveControl = this.edFirstRange;
        }

        internal void OnSelectedChanging()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tsSelectFirstRange));
            SerializableAppearanceObject buttonAppearance = new SerializableAppearanceObject();
            this.SelectFirstRangeTitlePanel = new Panel();
            this.SelectFirstRangeTitleImage = new PictureBox();
            this.SelectFirstRangeTitleLabel = new LabelControl();
            this.SelectFirstRangeMainPanel = new PanelControl();
            this.cbCreateBackupWorksheet = new CheckEdit();
            this.edFirstRange = new ButtonEdit();
            this.lblSelectDataRange = new LabelControl();
            this.ProcessFilteredOnlyPanel = new GroupControl();
            this.ProcessFilteredOnlyLabel = new LabelControl();
            this.AutoSelectTableTipPanel = new PanelControl();
            this.AutoSelectTableTipLabel = new LabelControl();
            this.AutoSelectTableTipImage = new PictureBox();
            this.SelectFirstRangeTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.SelectFirstRangeTitleImage).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.SelectFirstRangeMainPanel).BeginInit();
            this.SelectFirstRangeMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.cbCreateBackupWorksheet.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.edFirstRange.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.ProcessFilteredOnlyPanel).BeginInit();
            this.ProcessFilteredOnlyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.AutoSelectTableTipPanel).BeginInit();
            this.AutoSelectTableTipPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.AutoSelectTableTipImage).BeginInit();
            base.SuspendLayout();
            // 
            // SelectFirstRangeTitlePanel
            // 
            this.SelectFirstRangeTitlePanel.BackgroundImage = (System.Drawing.Image) resources.GetObject("SelectFirstRangeTitlePanel.BackgroundImage");
            this.SelectFirstRangeTitlePanel.BackgroundImageLayout = ImageLayout.Stretch;
            this.SelectFirstRangeTitlePanel.Controls.Add(this.SelectFirstRangeTitleImage);
            this.SelectFirstRangeTitlePanel.Controls.Add(this.SelectFirstRangeTitleLabel);
            this.SelectFirstRangeTitlePanel.Dock = DockStyle.Top;
            this.SelectFirstRangeTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.SelectFirstRangeTitlePanel.Name = "SelectFirstRangeTitlePanel";
            this.SelectFirstRangeTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.SelectFirstRangeTitlePanel.TabIndex = 7;
            // 
            // SelectFirstRangeTitleImage
            // 
            this.SelectFirstRangeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.SelectFirstRangeTitleImage.Dock = DockStyle.Right;
            this.SelectFirstRangeTitleImage.Location = new System.Drawing.Point(367, 0);
            this.SelectFirstRangeTitleImage.Margin = new Padding(0);
            this.SelectFirstRangeTitleImage.Name = "SelectFirstRangeTitleImage";
            this.SelectFirstRangeTitleImage.Padding = new Padding(15, 0, 15, 0);
            this.SelectFirstRangeTitleImage.Size = new System.Drawing.Size(60, 60);
            this.SelectFirstRangeTitleImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.SelectFirstRangeTitleImage.TabIndex = 4;
            this.SelectFirstRangeTitleImage.TabStop = false;
            // 
            // SelectFirstRangeTitleLabel
            // 
            this.SelectFirstRangeTitleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.SelectFirstRangeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.SelectFirstRangeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12f);
            this.SelectFirstRangeTitleLabel.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.SelectFirstRangeTitleLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.SelectFirstRangeTitleLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.SelectFirstRangeTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.SelectFirstRangeTitleLabel.Name = "SelectFirstRangeTitleLabel";
            this.SelectFirstRangeTitleLabel.Padding = new Padding(15, 10, 0, 0);
            this.SelectFirstRangeTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.SelectFirstRangeTitleLabel.TabIndex = 1;
            this.SelectFirstRangeTitleLabel.Text = "Select the Master Table (first table, or main table)";
            // 
            // SelectFirstRangeMainPanel
            // 
            this.SelectFirstRangeMainPanel.BorderStyle = BorderStyles.NoBorder;
            this.SelectFirstRangeMainPanel.Controls.Add(this.cbCreateBackupWorksheet);
            this.SelectFirstRangeMainPanel.Controls.Add(this.edFirstRange);
            this.SelectFirstRangeMainPanel.Controls.Add(this.lblSelectDataRange);
            this.SelectFirstRangeMainPanel.Controls.Add(this.ProcessFilteredOnlyPanel);
            this.SelectFirstRangeMainPanel.Controls.Add(this.AutoSelectTableTipPanel);
            this.SelectFirstRangeMainPanel.Dock = DockStyle.Fill;
            this.SelectFirstRangeMainPanel.Location = new System.Drawing.Point(0, 60);
            this.SelectFirstRangeMainPanel.Name = "SelectFirstRangeMainPanel";
            this.SelectFirstRangeMainPanel.Size = new System.Drawing.Size(427, 307);
            this.SelectFirstRangeMainPanel.TabIndex = 8;
            // 
            // cbCreateBackupWorksheet
            // 
            this.cbCreateBackupWorksheet.Location = new System.Drawing.Point(78, 117);
            this.cbCreateBackupWorksheet.Name = "cbCreateBackupWorksheet";
            this.cbCreateBackupWorksheet.Properties.AutoWidth = true;
            this.cbCreateBackupWorksheet.Properties.Caption = "Create a backup copy of the worksheet";
            this.cbCreateBackupWorksheet.Size = new System.Drawing.Size(210, 18);
            this.cbCreateBackupWorksheet.TabIndex = 19;
            this.cbCreateBackupWorksheet.CheckedChanged += new EventHandler(this.cbCreateBackupWorksheet_CheckedChanged);
            // 
            // edFirstRange
            // 
            this.edFirstRange.EditValue = "";
            this.edFirstRange.Location = new System.Drawing.Point(78, 77);
            this.edFirstRange.Name = "edFirstRange";
            this.edFirstRange.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, (System.Drawing.Image) resources.GetObject("edFirstRange.Properties.Buttons"), new KeyShortcut(Keys.F4), buttonAppearance, "Click to display a simple dialog box that will help you select the needed range.", null, null, false)});
            this.edFirstRange.Size = new System.Drawing.Size(270, 22);
            this.edFirstRange.TabIndex = 15;
            // 
            // lblSelectDataRange
            // 
            this.lblSelectDataRange.Location = new System.Drawing.Point(78, 57);
            this.lblSelectDataRange.Name = "lblSelectDataRange";
            this.lblSelectDataRange.Size = new System.Drawing.Size(178, 13);
            this.lblSelectDataRange.TabIndex = 16;
            this.lblSelectDataRange.Text = "Select the Master Table (First Table):";
            // 
            // ProcessFilteredOnlyPanel
            // 
            this.ProcessFilteredOnlyPanel.Controls.Add(this.ProcessFilteredOnlyLabel);
            this.ProcessFilteredOnlyPanel.Location = new System.Drawing.Point(78, 157);
            this.ProcessFilteredOnlyPanel.Name = "ProcessFilteredOnlyPanel";
            this.ProcessFilteredOnlyPanel.Size = new System.Drawing.Size(270, 84);
            this.ProcessFilteredOnlyPanel.TabIndex = 17;
            this.ProcessFilteredOnlyPanel.Text = "Only filtered rows will be processed";
            this.ProcessFilteredOnlyPanel.Visible = false;
            // 
            // ProcessFilteredOnlyLabel
            // 
            this.ProcessFilteredOnlyLabel.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.ProcessFilteredOnlyLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.ProcessFilteredOnlyLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.ProcessFilteredOnlyLabel.Location = new System.Drawing.Point(4, 23);
            this.ProcessFilteredOnlyLabel.Name = "ProcessFilteredOnlyLabel";
            this.ProcessFilteredOnlyLabel.Padding = new Padding(3, 0, 3, 0);
            this.ProcessFilteredOnlyLabel.Size = new System.Drawing.Size(260, 55);
            this.ProcessFilteredOnlyLabel.TabIndex = 0;
            this.ProcessFilteredOnlyLabel.Text = "Only visible filtered rows of your Master Table will be processed. If you want to have all rows processed, please close this wizard, clear the filter in your table and try again.";
            // 
            // AutoSelectTableTipPanel
            // 
            this.AutoSelectTableTipPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipPanel.Appearance.Options.UseBackColor = true;
            this.AutoSelectTableTipPanel.BorderStyle = BorderStyles.NoBorder;
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipLabel);
            this.AutoSelectTableTipPanel.Controls.Add(this.AutoSelectTableTipImage);
            this.AutoSelectTableTipPanel.Location = new System.Drawing.Point(78, 157);
            this.AutoSelectTableTipPanel.LookAndFeel.Style = LookAndFeelStyle.Flat;
            this.AutoSelectTableTipPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.AutoSelectTableTipPanel.Name = "AutoSelectTableTipPanel";
            this.AutoSelectTableTipPanel.Size = new System.Drawing.Size(270, 52);
            this.AutoSelectTableTipPanel.TabIndex = 18;
            this.AutoSelectTableTipPanel.Visible = false;
            // 
            // AutoSelectTableTipLabel
            // 
            this.AutoSelectTableTipLabel.AllowHtmlString = true;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.AutoSelectTableTipLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.AutoSelectTableTipLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.AutoSelectTableTipLabel.Dock = DockStyle.Fill;
            this.AutoSelectTableTipLabel.Location = new System.Drawing.Point(16, 0);
            this.AutoSelectTableTipLabel.Name = "AutoSelectTableTipLabel";
            this.AutoSelectTableTipLabel.Padding = new Padding(5, 0, 0, 0);
            this.AutoSelectTableTipLabel.Size = new System.Drawing.Size(254, 52);
            this.AutoSelectTableTipLabel.TabIndex = 4;
            this.AutoSelectTableTipLabel.Text = "<b>TIP.</b> Before the next start of the Merge Tables Wizard, just select a cell within your main table,\r\nand the whole table will be selected automatically.";
            // 
            // AutoSelectTableTipImage
            // 
            this.AutoSelectTableTipImage.BackColor = System.Drawing.Color.Transparent;
            this.AutoSelectTableTipImage.Dock = DockStyle.Left;
            this.AutoSelectTableTipImage.Image = (System.Drawing.Image) resources.GetObject("AutoSelectTableTipImage.Image");
            this.AutoSelectTableTipImage.Location = new System.Drawing.Point(0, 0);
            this.AutoSelectTableTipImage.Name = "AutoSelectTableTipImage";
            this.AutoSelectTableTipImage.Size = new System.Drawing.Size(16, 52);
            this.AutoSelectTableTipImage.TabIndex = 0;
            this.AutoSelectTableTipImage.TabStop = false;
            // 
            // tsSelectFirstRange
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.SelectFirstRangeMainPanel);
            base.Controls.Add(this.SelectFirstRangeTitlePanel);
            base.Name = "tsSelectFirstRange";
            base.Size = new System.Drawing.Size(427, 367);
            this.SelectFirstRangeTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) this.SelectFirstRangeTitleImage).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.SelectFirstRangeMainPanel).EndInit();
            this.SelectFirstRangeMainPanel.ResumeLayout(false);
            this.SelectFirstRangeMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) this.cbCreateBackupWorksheet.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.edFirstRange.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.ProcessFilteredOnlyPanel).EndInit();
            this.ProcessFilteredOnlyPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) this.AutoSelectTableTipPanel).EndInit();
            this.AutoSelectTableTipPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) this.AutoSelectTableTipImage).EndInit();
            base.ResumeLayout(false);
        }
    }
}
