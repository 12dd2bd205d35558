// Stand-in for the maker's library info tip (ObroVik.AddIns.Templates.CustomControls.InfoTip): a
// small picture next to an option that shows its super tip on hover; it is enabled with the
// control it is bound to.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Templates.CustomControls
{
    public enum InfoTipStyle
    {
        Standard,
        Warning
    }

    public class InfoTip : DevExpress.XtraEditors.PictureEdit
    {
        private Control bindControl;
        private InfoTipStyle tipStyle;

        /// <summary>The control the tip explains; the tip is enabled and shown with it.</summary>
        public Control BindControl
        {
            get { return bindControl; }
            set
            {
                if (bindControl != null)
                {
                    bindControl.EnabledChanged -= OnBindControlChanged;
                    bindControl.VisibleChanged -= OnBindControlChanged;
                }
                bindControl = value;
                if (bindControl != null)
                {
                    bindControl.EnabledChanged += OnBindControlChanged;
                    bindControl.VisibleChanged += OnBindControlChanged;
                    OnBindControlChanged(bindControl, EventArgs.Empty);
                }
            }
        }

        /// <summary>The picture of the super tip.</summary>
        public Image SuperTipImage { get; set; }

        /// <summary>The tip's icon: information or warning; used when no picture is set.</summary>
        public InfoTipStyle TipStyle
        {
            get { return tipStyle; }
            set
            {
                tipStyle = value;
                if (EditValue == null)
                    EditValue = new Icon(value == InfoTipStyle.Warning ? SystemIcons.Warning : SystemIcons.Information, 16, 16).ToBitmap();
            }
        }

        private void OnBindControlChanged(object sender, EventArgs e)
        {
            Enabled = bindControl.Enabled;
        }
    }
}
