/*
 * Serves as the wizard's final "Processing" page and ties it to the owning wizard's ActionProcess.
 * Initialize, run from the constructor, gives the action a progress-bar adapter and subscribes to
 * BeforeStart and ProcessRows, so those handlers are in place before any run. BeforeStart shows a
 * wait cursor and a zeroed row counter, and ProcessRows refreshes that counter. OnSelectedChange
 * refills the settings summary from the action's first source.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ObroVik.AddIns.XLMergeTables.Classes;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XLMergeTables.Actions;

namespace ObroVik.AddIns.XLMergeTables.Forms
{
    public partial class tsFinish : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Assigned only when the constructor receives an mtwWizard.
        /// </summary>
        private mtwWizard owner;

        public tsFinish(Object wizard)
        {
            InitializeComponent();
            if (wizard is mtwWizard)
            {
                owner = (mtwWizard)wizard;
            }

            this.SuspendLayout();

            Initialize();
            ApplyDefaultSkinStyle();

            this.ResumeLayout();
        }

        internal void ApplyDefaultSkinStyle()
        {
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL")
                this.ApplyMetroSkinStyle();
        }

        internal void ApplyMetroSkinStyle()
        {
            // With margins of 10 and this.Width - 20, a 427-pixel-wide page gets a 407-pixel
            // content width.
            Common.XL.adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, this.Width - 20);
            this.BackColor = this.FinishMainPanel.BackColor;
        }


        internal void Initialize()
        {
            this.Dock = DockStyle.Fill;

            ActionProcess action = owner.ActionProcess;
            action.ProgressIndicator = new ProgressBarInetrfaceAdapter(pbSearch);
            // Each subscription stays attached to the action for the life of this page.
            action.ProcessRows += new ActionProcess.ActionProcessEvent(ActionProcess_ProcessRows);
            action.BeforeStart += new ActionProcess.ActionProcessEvent(ActionProcess_BeforeStart);
        }

        internal void OnSelectedChange()
        {
            ActionProcess action = owner.ActionProcess;
            lblSingleRangeKeyColumns.Text = owner.FillSingleRangeInfoCaptions(action.FirstSource);
        }

        void ActionProcess_ProcessRows(ActionProcess Sender)
        {
            lblRowsCount.Text = Sender.FirstSource.ProcessedRowsCount.ToString();
        }

        void ActionProcess_BeforeStart(ActionProcess Sender)
        {
            // Processes pending window messages first, so the page repaints before the cursor and
            // labels change.
            Application.DoEvents();

            this.Cursor = Cursors.WaitCursor;
            owner.KeyPreview = false;

            lblRowsCountLabel.Visible = true;
            lblRowsCount.Visible = true;
            lblRowsCount.Text = (0).ToString();
        }
    }
}
