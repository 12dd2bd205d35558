/*
 * Wizard step that shows the merge options as check boxes and a colour picker, backed by the
 * shared Options.Instance settings. Initialize copies the stored settings into the controls, and
 * each CheckedChanged or ColorChanged handler writes its control's value straight back, so no
 * separate save step exists. UpdateControls enables the cell-update block only when the current
 * merge settings contain at least one updating item with a lookup. Validate decides whether the
 * wizard may leave this step, using the backup-copy prompt and an outside-data warning.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.XLMergeTables;
using Localization = ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
    public partial class OptionsTab : CustomTab
    {
        private MtwWizard owner;
        #region Constructor
        /// <summary>
        /// The wizard's step painter is told this is step 6.
        /// </summary>
        public OptionsTab(MtwWizard wizard)
        {
            owner = wizard;
            // InitializeComponent must run before Initialize, because Initialize reads and sets
            // the controls it creates.
            InitializeComponent();
            ID = 6;
            stepsPainter.LineStep = ID;
            Initialize();
            // Runs after Initialize and replaces the designer's English captions with localized
            // text.
            this.applyLanguage();
            ObroVik.AddIns.Common.DPIUtils.RelocateDPIManually(this, false, false);
        }
        /// <summary>
        /// The empty step text clears the single space the designer placed in the header.
        /// </summary>
        private void applyLanguage()
        {
            this.chSetBackColor.Properties.Caption = Localization.ui.chSetBackColorPropertiesCaption;
            this.chUpdateIfContainsData.Properties.Caption = Localization.ui.chUpdateIfContainsDataPropertiesCaption;
            this.chUpdateOnlyEmpty.Properties.Caption = Localization.ui.chUpdateOnlyEmptyPropertiesCaption;
            this.chAddStatus.Properties.Caption = Localization.ui.chAddStatusPropertiesCaption;            
            this.chAddDuplicateRowsToNext.Properties.Caption = Localization.ui.chAddDuplicateRowsToNextPropertiesCaption;
            this.chAddDuplicateRowsToEnd.Properties.Caption = Localization.ui.chAddDuplicateRowsToEndPropertiesCaption;
            this.chAddDuplicateRows.Properties.Caption = Localization.ui.chAddDuplicateRowsPropertiesCaption;
            this.chAddNewRows.Properties.Caption = Localization.ui.chAddNewRowsPropertiesCaption;
            this.edUpdatedValuesColor.Text = Localization.ui.edUpdatedValuesColorAutomaticColorButtonCaption;
            this.labelControl3.Text = Localization.ui.labelControl3Text;
            this.labelControl2.Text = Localization.ui.labelControl2Text;
            this.labelControl1.Text = Localization.ui.labelControl1Text1;

            this.headerToolTip.CaptionText = Localization.ui.txtOptionsTab;
            this.headerToolTip.StepText = string.Empty;

        }
        #endregion
        internal override void Initialize()
        {
            base.Initialize();

            // Setting Checked here raises the handlers wired in InitializeComponent, which write
            // the same values back to Options.Instance.
            chAddNewRows.Checked = Options.Instance.AddNewRowsToTheEnd;
            chAddDuplicateRows.Checked = Options.Instance.AddDuplicateRows;
            // The two placement radio boxes only matter when duplicate rows are added, so they
            // follow that option's state.
            chAddDuplicateRowsToEnd.Enabled = chAddDuplicateRowsToNext.Enabled = Options.Instance.AddDuplicateRows;
            // Checks the end box from the stored flag and the next box with its opposite, so
            // exactly one of the pair is checked.
            chAddDuplicateRowsToNext.Checked = !(chAddDuplicateRowsToEnd.Checked = Options.Instance.AddDuplicateRowsToTheEnd);

            chAddStatus.Checked = Options.Instance.AddStatusColumn;

            chUpdateOnlyEmpty.Checked = Options.Instance.UpdateOnlyEmptyCells;
            chUpdateIfContainsData.Checked = Options.Instance.UpdateIfLookupContainsData;
            chSetBackColor.Checked = Options.Instance.SetColorOfUpdatedCells;
            edUpdatedValuesColor.Color = Options.Instance.UpdatedValuesColor;

            this.UpdateControls();
        }
        internal override bool Validate()
        {
            // Yes or No from the backup prompt lets the step pass; any other result, such as
            // Cancel, keeps the user here.
            DialogResult result = ActionProcess.Instance.CheckBackupCopy();
            bool bRes = result == DialogResult.Yes || result == DialogResult.No;
            if(bRes)
            {
                // Only options that add rows or a column can write past the table, so only they
                // trigger the outside-data check.
                if (Options.Instance.AddNewRowsToTheEnd || Options.Instance.AddDuplicateRows || Options.Instance.AddStatusColumn)
                {
                    if (ActionProcess.Instance.CheckOutsideData())
                    {
                        var resAdd = ObroVik.AddIns.Common.Messages.ShowQuestion(this,
                            string.Format(Localization.messages.msgWarningOutsideData, Localization.strings.ProductNameShort), Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel);
                        // Only OK continues; Cancel returns false.
                        bRes = resAdd == DialogResult.OK;
                    }
                }
            }
            return bRes;
        }

        private void UpdateControls()
        {
            bool enableUpLookupBlock = false;

            MergeSettingsItems items = ActionProcess.Instance.MergeSettings.UpdatingItems;
            if (items != null)
            {
                // True when at least one updating item has a lookup; a null item list leaves the
                // block disabled.
                enableUpLookupBlock = items.Count(item => item.Lookup != null) > 0;
            }
            chUpdateOnlyEmpty.Enabled = enableUpLookupBlock;
            chUpdateIfContainsData.Enabled = enableUpLookupBlock;
            chSetBackColor.Enabled = enableUpLookupBlock;
            edUpdatedValuesColor.Enabled = enableUpLookupBlock;          
        }

        private void chAddNewRows_CheckedChanged(object sender, System.EventArgs e)
        {
            Options.Instance.AddNewRowsToTheEnd = chAddNewRows.Checked;
        }

        private void chAddDuplicateRows_CheckedChanged(object sender, System.EventArgs e)
        {
            Options.Instance.AddDuplicateRows = chAddDuplicateRows.Checked;
            chAddDuplicateRowsToEnd.Enabled = chAddDuplicateRowsToNext.Enabled = chAddDuplicateRows.Checked;
        }

        private void chAddDuplicateRowsToEnd_CheckedChanged(object sender, System.EventArgs e)
        {
            // Stores the end flag and sets the other radio box to its opposite. That box's handler
            // then sets this one to the value it already has, which ends the exchange.
            chAddDuplicateRowsToNext.Checked = !(Options.Instance.AddDuplicateRowsToTheEnd = chAddDuplicateRowsToEnd.Checked);
        }

        private void chAddDuplicateRowsToNext_CheckedChanged(object sender, System.EventArgs e)
        {
            // Mirror of the end handler, so the flag stays true exactly when rows go to the end.
            chAddDuplicateRowsToEnd.Checked = Options.Instance.AddDuplicateRowsToTheEnd = !chAddDuplicateRowsToNext.Checked;
        }

        private void chAddStatus_CheckedChanged(object sender, System.EventArgs e)
        {
            Options.Instance.AddStatusColumn = chAddStatus.Checked;
        }

        private void chUpdateOnlyEmpty_CheckedChanged(object sender, System.EventArgs e)
        {
            Options.Instance.UpdateOnlyEmptyCells = chUpdateOnlyEmpty.Checked;
        }

        private void chUpdateIfContainsData_CheckedChanged(object sender, System.EventArgs e)
        {
            Options.Instance.UpdateIfLookupContainsData = chUpdateIfContainsData.Checked;
        }

        private void chSetBackColor_CheckedChanged(object sender, System.EventArgs e)
        {
            Options.Instance.SetColorOfUpdatedCells = chSetBackColor.Checked;
            // The colour picker is used only when highlighting is on.
            edUpdatedValuesColor.Enabled = chSetBackColor.Checked;
        }

        private void OptionsTab_ParentChanged(object sender, System.EventArgs e)
        {
            // Runs whenever the tab gets a new parent, so the enabled state reflects merge
            // settings changed on earlier steps.
            this.UpdateControls();
        }

        private void edUpdatedValuesColor_ColorChanged(object sender, System.EventArgs e)
        {
            Options.Instance.UpdatedValuesColor = edUpdatedValuesColor.Color;
            edUpdatedValuesColor.Color = edUpdatedValuesColor.Color;
        }
    }
}
