// Stand-in for the maker's library wizard step (ObroVik.AddIns.CustomTab and HeaderToolTip): the
// base control of a wizard page, with its header (caption, step text, picture tool tip), its step
// painter, and the members the wizard calls on the active page (Initialize, Validate, Skip,
// SetRangeAddress, ...).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.XLMergeTables.Wizard;

namespace ObroVik.AddIns
{
    public class CustomTab : DevExpress.XtraEditors.XtraUserControl
    {
        protected HeaderToolTip headerToolTip;
        protected StepsPainter stepsPainter;

        public CustomTab()
        {
            // The page's design size, the wizard's step area: the pages' designers place and
            // anchor their controls in it.
            Size = new Size(604, 438);
            stepsPainter = new StepsPainter();
            headerToolTip = new HeaderToolTip();
            headerToolTip.Dock = DockStyle.Top;
            headerToolTip.Paint += (sender, e) => stepsPainter.Paint(e.Graphics, headerToolTip.ClientRectangle);
            Controls.Add(headerToolTip);
        }

        /// <summary>The step number of the page, from 1.</summary>
        public int ID { get; set; }

        /// <summary>The page shown before this one, where Back returns.</summary>
        internal CustomTab PrevTab { get; set; }

        /// <summary>Called when the page is shown for the first time.</summary>
        internal virtual void Initialize()
        {
        }

        /// <summary>Checks the page before the wizard goes on.</summary>
        internal new virtual bool Validate()
        {
            return true;
        }

        /// <summary>Takes the address of the range the user selected in the sheet.</summary>
        internal virtual void SetRangeAddress(string address)
        {
        }

        /// <summary>True while one of the page's drop-downs is open.</summary>
        internal virtual bool IsPopupActive()
        {
            return false;
        }

        /// <summary>True when the page has nothing to show and the wizard passes it by.</summary>
        public virtual bool Skip()
        {
            return false;
        }
    }

    /// <summary>The page header: the caption, the step text, and a picture shown as the caption's
    /// tool tip.</summary>
    public class HeaderToolTip : DevExpress.XtraEditors.PanelControl, ISupportInitialize
    {
        private readonly Label captionLabel = new Label();
        private readonly Label stepLabel = new Label();
        private readonly ToolTip toolTip = new ToolTip();

        public HeaderToolTip()
        {
            Height = ObroVik.AddIns.Common.DPIUtils.GetSizeFromDpiInt(72);
            captionLabel.AutoSize = true;
            captionLabel.Location = new Point(ObroVik.AddIns.Common.DPIUtils.GetSizeFromDpiInt(16), ObroVik.AddIns.Common.DPIUtils.GetSizeFromDpiInt(20));
            captionLabel.BackColor = Color.Transparent;
            stepLabel.AutoSize = true;
            stepLabel.Location = new Point(captionLabel.Left, ObroVik.AddIns.Common.DPIUtils.GetSizeFromDpiInt(46));
            stepLabel.BackColor = Color.Transparent;
            Controls.Add(captionLabel);
            Controls.Add(stepLabel);

            // The tool tip draws the picture itself.
            toolTip.OwnerDraw = true;
            toolTip.Popup += (sender, e) =>
            {
                if (CaptionSuperToolTipImage != null)
                    e.ToolTipSize = CaptionSuperToolTipImage.Size;
            };
            toolTip.Draw += (sender, e) =>
            {
                if (CaptionSuperToolTipImage != null)
                    e.Graphics.DrawImage(CaptionSuperToolTipImage, e.Bounds.Location);
            };
        }

        public string CaptionText
        {
            get { return captionLabel.Text; }
            set { captionLabel.Text = value; }
        }

        public string StepText
        {
            get { return stepLabel.Text; }
            set { stepLabel.Text = value; }
        }

        public Font CaptionFont
        {
            get { return captionLabel.Font; }
            set { captionLabel.Font = value; }
        }

        public Color CaptionForeColor
        {
            get { return captionLabel.ForeColor; }
            set { captionLabel.ForeColor = value; }
        }

        private Image captionSuperToolTipImage;
        public Image CaptionSuperToolTipImage
        {
            get { return captionSuperToolTipImage; }
            set { captionSuperToolTipImage = value; UpdateToolTip(); }
        }

        private bool captionToolTipVisible;
        public bool CaptionToolTipVisible
        {
            get { return captionToolTipVisible; }
            set { captionToolTipVisible = value; UpdateToolTip(); }
        }

        private void UpdateToolTip()
        {
            // The text only makes the tool tip appear; the picture is drawn over it.
            toolTip.SetToolTip(captionLabel, captionToolTipVisible && captionSuperToolTipImage != null ? " " : null);
        }

        void ISupportInitialize.BeginInit()
        {
            SuspendLayout();
        }

        void ISupportInitialize.EndInit()
        {
            ResumeLayout();
        }
    }
}
