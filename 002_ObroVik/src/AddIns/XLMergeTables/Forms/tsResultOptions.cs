using System;
using System.Windows.Forms;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLMergeTables.Actions;

namespace ObroVik.AddIns.XLMergeTables.Forms
{
    /// <summary>
    /// The Merge Tables Wizard for Microsoft Excel - additional options page. Each box reads its
    /// value from the wizard's AppOptions and writes a change straight back; ActionProcess.Run
    /// reads the same AppOptions object.
    /// </summary>
    public partial class tsResultOptions : DevExpress.XtraEditors.XtraUserControl
    {
        private mtwWizard owner;

        /// <summary>
        /// Expects the mtwWizard that owns this page.
        /// </summary>
        public tsResultOptions(Object wizard)
        {
            InitializeComponent();
            if (wizard is mtwWizard)
            {
                owner = (mtwWizard)wizard;
            }

            this.SuspendLayout();

            this.Dock = DockStyle.Fill;
            var icon = owner.GetResource("$this.Icon") as System.Drawing.Icon;
            if (icon != null)
                ResultOptionsTitleImage.Image = icon.ToBitmap();
            // The colour list offers the active workbook's theme colours.
            mtwWizard.ThemeColorHelper.ApplyThemeColors(edUpdatedValuesColor);
            ApplyDefaultSkinStyle();

            this.ResumeLayout();
        }

        internal void ApplyDefaultSkinStyle()
        {
            bool isMetroSkin = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL";
            // The colour editor ends 3 pixels (Metro: 5) left of the right edge of the
            // clear-colour box above it.
            edUpdatedValuesColor.Width = cbClearColorOfNonUpdatedCells.Right - (isMetroSkin ? 5 : 3) - edUpdatedValuesColor.Left;
            if (isMetroSkin)
                this.ApplyMetroSkinStyle();
        }

        private void ApplyMetroSkinStyle()
        {
            Common.XL.adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, this.Width - 20);
            this.BackColor = this.ResultOptionsMainPanel.BackColor;
        }

        /// <summary>
        /// Shows the options for the current tables. Setting Checked raises CheckedChanged, which
        /// writes the shown value back to the options, so a box that is forced off here also
        /// turns its option off.
        /// </summary>
        internal void OnSelectedChange()
        {
            AppOptions options = owner.Options;
            ActionProcess action = owner.ActionProcess;

            cbChangeUpdatedValuesColor.Checked = options.ChangeUpdatedValuesColor;
            cbInsertUpdateStatusColumn.Checked = options.InsertUpdateStatusColumn;
            // New rows cannot be added below a filtered Master Table.
            bool filtered = adxRangeUtils.IsRangeFiltered(action.FirstSource.DataRange);
            cbAddNewRows.Enabled = !filtered;
            cbAddNewRows.Checked = !filtered && options.AddNewRowsToTheEnd;

            // The update and colour options apply only when some Lookup Table column updates a
            // Master Table column.
            bool hasUpdatedColumns = owner.GetDisplayColumnsPanel().HasUpdatedColumn;
            cbChangeUpdatedValuesColor.Enabled = hasUpdatedColumns;
            edUpdatedValuesColor.Enabled = hasUpdatedColumns;
            cbUpdateWithNonEmptyValues.Enabled = hasUpdatedColumns;
            cbUpdateOnlyEmptyMasterTableValues.Enabled = hasUpdatedColumns;
            cbUpdateWithNonEmptyValues.Checked = options.UpdateWithNonEmptyValues;
            cbUpdateOnlyEmptyMasterTableValues.Checked = options.UpdateOnlyEmptyMasterTableValues;
            cbClearColorOfNonUpdatedCells.Enabled = hasUpdatedColumns;
            cbClearColorOfNonUpdatedCells.Checked = hasUpdatedColumns && options.ClearColorOfNonUpdatedCells;

            edUpdatedValuesColor.Color = options.UpdatedValuesColor;
        }

        private void cbAddNewRows_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.AddNewRowsToTheEnd = cbAddNewRows.Checked;
        }

        private void cbInsertUpdateStatusColumn_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.InsertUpdateStatusColumn = cbInsertUpdateStatusColumn.Checked;
        }

        private void cbUpdateOnlyEmptyMasterTableValues_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.UpdateOnlyEmptyMasterTableValues = cbUpdateOnlyEmptyMasterTableValues.Checked;
        }

        private void cbUpdateWithNonEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.UpdateWithNonEmptyValues = cbUpdateWithNonEmptyValues.Checked;
        }

        private void cbClearColorOfNonUpdatedCells_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.ClearColorOfNonUpdatedCells = cbClearColorOfNonUpdatedCells.Checked;
        }

        private void cbChangeUpdatedValuesColor_CheckedChanged(object sender, EventArgs e)
        {
            owner.Options.ChangeUpdatedValuesColor = cbChangeUpdatedValuesColor.Checked;
        }

        private void edUpdatedValuesColor_ColorChanged(object sender, EventArgs e)
        {
            owner.Options.UpdatedValuesColor = edUpdatedValuesColor.Color;
        }
    }
}
