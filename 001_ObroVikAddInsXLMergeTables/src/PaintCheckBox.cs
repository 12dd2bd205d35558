/*
 * Draws a checkbox by hand on an owner control; the checkbox is not a control itself. It hooks the
 * owner's mouse events to track hover and press states, and a mouse-up inside Bounds toggles it.
 * Each visual change raises ControlUpdated so the owner can repaint. The owner must then call
 * Paint with its Graphics. Paint draws every frame from one image strip, picking source rectangles
 * by state and DPI, and overlays a check mark when checked.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Resources;

using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLMergeTables
{
    internal class PaintCheckBox
    {
        /// <summary>
        /// Raised with null EventArgs after any change that affects the drawing.
        /// </summary>
        private event EventHandler controlUpdated;
        public event EventHandler ControlUpdated
        {
            add { controlUpdated += value; }
            remove { controlUpdated -= value; }
        }

        private event Action<bool> checkedChanged;
        public event Action<bool> CheckedChanged
        {
            add { checkedChanged += value; }
            remove { checkedChanged -= value; }
        }

        private Rectangle bounds = Rectangle.Empty;
        /// <summary>
        /// Rectangle in owner client coordinates, used for hit-testing and as the draw target; the
        /// constructor sizes it at location 0,0.
        /// </summary>
        internal Rectangle Bounds
        {
            get { return bounds; }
            set { bounds = value; }
        }

        private Image drawImage;

        private bool checkState = false;
        internal bool Checked
        {
            get { return checkState; }
            set
            {
                // Raises ControlUpdated first, then CheckedChanged with the new value, and only on
                // an actual change.
                if (checkState != value)
                {
                    checkState = value;
                    if (this.controlUpdated != null)
                        this.controlUpdated(this, null);

                    if (this.checkedChanged != null)
                        this.checkedChanged(checkState);
                }
            }
        }
        /// <summary>
        /// Sets the state from code without raising CheckedChanged. It raises ControlUpdated even
        /// if the value did not change.
        /// </summary>
        internal void SetCheckState(bool state)
        {
            checkState = state;
            if (this.controlUpdated != null)
                this.controlUpdated(this, null);
        }

        private bool visible = false;
        internal bool Visible
        {
            get { return visible; }
            set { if (visible != value) { visible = value; if (this.controlUpdated != null) this.controlUpdated(this, null); } }
        }

        private bool enabled = true;
        internal bool Enabled
        {
            get { return enabled; }
            // Resets the field directly to isUp so a disabled box never keeps a hover or pressed
            // look.
            set { if (enabled != value) { enabled = value; state = ControlState.isUp; if (this.controlUpdated != null) this.controlUpdated(this, null); } }
        }

        private ControlState state;
        protected ControlState State
        {
            get { return state; }
            set
            {
                if (state != value)
                {
                    // While disabled, any requested state collapses to isUp.
                    state = Enabled ? value : ControlState.isUp;
                    if (this.controlUpdated != null)
                        this.controlUpdated(this, null);
                }
            }
        }

        public PaintCheckBox(System.Windows.Forms.Control owner)
            : base()
        {
            this.drawImage = DPIImages.exCheckbox;

            // The size matches one frame in the image strip at each DPI step. For example, DPI 144
            // gives 20x20, and anything below 120 gives 13x13.
            if (DPIUtils.DPI >= 192)
                this.bounds = new Rectangle(0, 0, 26, 26);
            else
                if (DPIUtils.DPI >= 144)
                    this.bounds = new Rectangle(0, 0, 20, 20);
                else if (DPIUtils.DPI >= 120)
                    this.bounds = new Rectangle(0, 0, 17, 17);
                else
                    this.bounds = new Rectangle(0, 0, 13, 13);

            // With a null owner nothing is hooked, and the box changes only through its
            // properties.
            if (owner != null)
            {
                owner.MouseDown += new MouseEventHandler(owner_MouseDown);
                owner.MouseUp += new MouseEventHandler(owner_MouseUp);
                owner.MouseMove += new MouseEventHandler(owner_MouseMove);
                owner.MouseLeave += new EventHandler(owner_MouseLeave);
            }
        }

        private void owner_MouseMove(object sender, MouseEventArgs e)
        {
            if (Enabled && Visible)
            {
                // While pressed, moving does not change the state, so the pressed look stays until
                // the mouse is released, even outside the box.
                if (this.State != ControlState.isPressed)
                    if (bounds.Contains(e.Location))
                        this.State = ControlState.isFocused;
                    else
                        this.State = ControlState.isUp;
            }
        }

        private void owner_MouseLeave(object sender, EventArgs e)
        {
            // Setting State here also covers the disabled case, since the setter maps it to isUp.
            this.State = ControlState.isUp;
        }

        private void owner_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the release position is tested, so a press that started elsewhere still toggles
            // if released inside Bounds.
            if (Enabled && Visible && bounds.Contains(e.Location))
                this.Checked = !this.Checked;

            // Every release returns the box to isUp, whether or not it toggled.
            this.State = ControlState.isUp;
        }

        private void owner_MouseDown(object sender, MouseEventArgs e)
        {
            if (Enabled && Visible && bounds.Contains(e.Location))
                this.State = ControlState.isPressed;
        }

        /// <summary>
        /// Draws nothing while invisible; otherwise draws the frame for the current state, then the
        /// check mark if checked.
        /// </summary>
        public void Paint(System.Drawing.Graphics dc)
        {
            if (Visible)
            {
                ImageAttributes ia = new ImageAttributes();
                if (!Enabled)
                {
                    ColorMatrix matrix = new ColorMatrix();
                    // Matrix33 scales alpha, so a disabled box is drawn at half opacity.
                    matrix.Matrix33 = 0.5f;
                    ia.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                }
                Rectangle r1 = Rectangle.Empty;

                // Frames sit side by side at y=1 with a 1-pixel gap between them. Below 120 DPI
                // each is 13 wide: up spans 1–14, focused 15–28, pressed 29–42 and the check mark
                // 43–56. Each source rectangle matches the size of Bounds.
                switch (state)
                {
                    case ControlState.isUp:
                        if (DPIUtils.DPI >= 192)
                            r1 = Rectangle.FromLTRB(1, 1, 27, 27);
                        else if (DPIUtils.DPI >= 144)
                            r1 = Rectangle.FromLTRB(1, 1, 21, 21);
                        else if (DPIUtils.DPI >= 120)
                            r1 = Rectangle.FromLTRB(1, 1, 18, 18);
                        else
                            r1 = Rectangle.FromLTRB(1, 1, 14, 14);
                        break;
                    case ControlState.isFocused:
                        if (DPIUtils.DPI >= 192)
                            r1 = Rectangle.FromLTRB(28, 1, 54, 27);
                        else if (DPIUtils.DPI >= 144)
                            r1 = Rectangle.FromLTRB(22, 1, 42, 21);
                        else if (DPIUtils.DPI >= 120)
                            r1 = Rectangle.FromLTRB(19, 1, 36, 18);
                        else
                            r1 = Rectangle.FromLTRB(15, 1, 28, 14);
                        break;
                    case ControlState.isPressed:
                        if (DPIUtils.DPI >= 192)
                            r1 = Rectangle.FromLTRB(55, 1, 81, 27);
                        else if (DPIUtils.DPI >= 144)
                            r1 = Rectangle.FromLTRB(43, 1, 63, 21);
                        else if (DPIUtils.DPI >= 120)
                            r1 = Rectangle.FromLTRB(37, 1, 54, 18);
                        else
                            r1 = Rectangle.FromLTRB(29, 1, 42, 14);
                        break;
                }
                // The source rectangle is copied into Bounds with the alpha attributes applied.
                dc.DrawImage(drawImage, bounds, r1.Left, r1.Top, r1.Width, r1.Height, GraphicsUnit.Pixel, ia);

                if (this.checkState)
                {
                    if (DPIUtils.DPI >= 192)
                        r1 = Rectangle.FromLTRB(82, 1, 108, 27);
                    else if (DPIUtils.DPI >= 144)
                        r1 = Rectangle.FromLTRB(64, 1, 84, 21);
                    else if (DPIUtils.DPI >= 120)
                        r1 = Rectangle.FromLTRB(55, 1, 72, 18);
                    else
                        r1 = Rectangle.FromLTRB(43, 1, 56, 14);
                    // The check mark is drawn over the box frame with the same attributes, so it
                    // fades too when disabled.
                    dc.DrawImage(drawImage, bounds, r1.Left, r1.Top, r1.Width, r1.Height, GraphicsUnit.Pixel, ia);
                }
            }
        }
    }
}
