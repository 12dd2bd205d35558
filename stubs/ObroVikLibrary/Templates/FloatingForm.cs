// Stand-in for the maker's library wizard form (ObroVik.AddIns.Templates.FloatingForm): a dialog
// that floats over Excel, can snap to the screen edges, and follows the cells the user selects in
// the sheet while it is open (SelectionManager).
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.XLMergeTables.Interop;

namespace ObroVik.AddIns.Templates
{
    public class FloatingForm : Form
    {
        private bool flat;

        public FloatingForm()
        {
            SelectionManager = new SelectionManager(this);
        }

        /// <summary>Follows the sheet selection and hands it to the page shown.</summary>
        public SelectionManager SelectionManager { get; private set; }

        /// <summary>When set, the form snaps to the screen's working area edges when moved near them.</summary>
        public bool EnableDock { get; set; }

        /// <summary>A flat form has a thin tool-window border and is not resizable.</summary>
        public bool Flat
        {
            get { return flat; }
            set
            {
                flat = value;
                FormBorderStyle = value ? FormBorderStyle.FixedToolWindow : FormBorderStyle.Sizable;
            }
        }

        /// <summary>Shows the form modally; with excelOwner and no owner, Excel's main window owns it.</summary>
        public DialogResult ShowDialog(IWin32Window owner, bool excelOwner)
        {
            if (owner == null && excelOwner && ObroVik.MSO.ADXAddinModule.CurrentInstance != null)
                owner = Control.FromHandle(ObroVik.MSO.ADXAddinModule.CurrentInstance.NativeWindowHandle);
            return owner != null ? ShowDialog(owner) : ShowDialog();
        }

        /// <summary>Called when the window is gone for good; stops following the selection.</summary>
        protected new virtual void DestroyHandle()
        {
            SelectionManager.Enabled = false;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (!RecreatingHandle)
                DestroyHandle();
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            if (EnableDock)
            {
                const int distance = 10;
                Rectangle area = Screen.FromControl(this).WorkingArea;
                int left = Math.Abs(Left - area.Left) < distance ? area.Left : Math.Abs(Right - area.Right) < distance ? area.Right - Width : Left;
                int top = Math.Abs(Top - area.Top) < distance ? area.Top : Math.Abs(Bottom - area.Bottom) < distance ? area.Bottom - Height : Top;
                if (left != Left || top != Top)
                    Location = new Point(left, top);
            }
        }
    }
}
