/*
 * Wraps a DevExpress ButtonEdit around a range address string. It raises AddressChanged with the
 * trimmed text whenever the text differs from the last stored address, and it can draw a red error
 * frame. Setting RangeAddress stores the value before assigning Text. When that value has no
 * trailing whitespace, the text handler then finds it equal and raises no event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;


namespace ObroVik.AddIns.XLMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MtwSelectRangeButtonEdit : DevExpress.XtraEditors.ButtonEdit
    {
        private event Action<object, string> addressChanged;
        public event Action<object, string> AddressChanged
        {
            add { addressChanged += value; }
            remove { addressChanged -= value; }
        }

        private bool errorFrame = false;
        [System.ComponentModel.Browsable(false)]
        public bool ErrorFrame
        {
            get { return errorFrame; }
            // Repaints only on a real change, so OnPaint adds or removes the frame.
            set { if (errorFrame != value) { errorFrame = value; Invalidate(false); } }
        }

        private string rangeAddress = string.Empty;
        [System.ComponentModel.Browsable(false)]
        public string RangeAddress
        {
            get { return rangeAddress; }
            set { rangeAddress = value; Text = rangeAddress; }
        }

        public MtwSelectRangeButtonEdit()
            : base()
        {
            this.TextChanged += new System.EventHandler(this.OnTextChanged);
        }

        void OnTextChanged(object sender, EventArgs e)
        {
            // Trailing whitespace is ignored, so typing spaces at the end raises nothing.
            string address = Text.TrimEnd();
            if (address != rangeAddress)
                if (addressChanged != null)
                    addressChanged(this, address);
            // The stored address updates even when nobody is subscribed, so later comparisons use
            // the current text.
            rangeAddress = address;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ErrorFrame)
            {
                Pen p = new Pen(Color.FromArgb(207, 0, 0));
                // One pixel is taken off width and height because DrawRectangle with a 1-pixel pen
                // draws the right and bottom edges at X+Width and Y+Height. The inset keeps them
                // inside the client area.
                Rectangle r = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                e.Graphics.DrawRectangle(p, r);
                p.Dispose();
            }
        }
    }
}
