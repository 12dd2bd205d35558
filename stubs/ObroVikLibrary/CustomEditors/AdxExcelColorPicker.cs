// Stand-in for the maker's library colour picker (ObroVik.AddIns.CustomEditors.AdxExcelColorPicker):
// a button that shows the chosen colour and its caption; clicking it opens the colour dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.CustomEditors
{
    public class AdxExcelColorPicker : Control
    {
        private Color color = Color.Empty;

        public AdxExcelColorPicker()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public event EventHandler ColorChanged;

        public Color Color
        {
            get { return color; }
            set
            {
                if (color == value)
                    return;
                color = value;
                Invalidate();
                if (ColorChanged != null)
                    ColorChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = color;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Color = dialog.Color;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            e.Graphics.Clear(Enabled ? SystemColors.Window : SystemColors.Control);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
            int side = Height - 6;
            Rectangle swatch = new Rectangle(3, 3, side, side);
            using (Brush brush = new SolidBrush(color.IsEmpty ? SystemColors.Window : color))
                e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, swatch);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(side + 8, 0, Width - side - 10, Height),
                Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
