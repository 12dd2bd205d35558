/*
 * Makes a DevExpress PictureEdit that cannot take focus and that, on click, shows a tooltip at the
 * current mouse position through Utils.ShowToolTip.
 */
using System;

namespace ObroVik.AddIns.XLMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class PictureEdit : DevExpress.XtraEditors.PictureEdit
    {
        public PictureEdit()
        {
            base.Properties.AllowFocused = false;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Utils.ShowToolTip(this, System.Windows.Forms.Control.MousePosition);
        }
    }
}
