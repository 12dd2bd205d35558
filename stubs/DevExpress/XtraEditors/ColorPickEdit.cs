// Stand-in for DevExpress.XtraEditors.ColorPickEdit: shows the chosen Color as a swatch with its name;
// a click opens a palette (Properties.ThemeColors, then StandardColors, then "More Colors..." for the
// system colour dialog). Picking a colour sets Color and raises ColorChanged. Also its settings
// (RepositoryItemColorPickEdit) and the drop-down that holds the palette.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ColorPickEdit : BaseEdit
    {
        private const int ArrowWidth = 16;

        public ColorPickEdit() : this(new RepositoryItemColorPickEdit())
        {
        }

        internal ColorPickEdit(RepositoryItemColorPickEdit properties) : base(properties)
        {
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.Selectable, true);
            Size = new Size(100, 20);
            EditValue = Color.Empty;
        }

        public new RepositoryItemColorPickEdit Properties { get { return (RepositoryItemColorPickEdit)base.Properties; } }

        public event EventHandler ColorChanged;

        public Color Color
        {
            get { return EditValue is Color ? (Color)EditValue : Color.Empty; }
            set { EditValue = value; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Invalidate();
            if (ColorChanged != null)
                ColorChanged(this, EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowPopup();
        }

        /// <summary>Opens the palette under the editor.</summary>
        private void ShowPopup()
        {
            if (!Enabled || Properties.ReadOnly)
                return;
            ColorPickEditControl palette = new ColorPickEditControl(Properties);
            DevExpress.XtraEditors.Popup.ColorPopup popup = new DevExpress.XtraEditors.Popup.ColorPopup(palette);
            palette.ColorPicked += (s, c) =>
            {
                popup.Close();
                if (c.IsEmpty)
                {
                    using (ColorDialog dialog = new ColorDialog())
                    {
                        dialog.Color = Color;
                        if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                            Color = dialog.Color;
                    }
                }
                else
                    Color = c;
            };
            popup.Show(this, new Point(0, Height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle swatch = new Rectangle(3, 3, Math.Max(0, Height - 7), Math.Max(0, Height - 7));
            Color color = Color;
            if (!color.IsEmpty)
                using (SolidBrush brush = new SolidBrush(color))
                    e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
            string name = color.IsEmpty ? string.Empty : color.IsNamedColor ? color.Name : ColorTranslator.ToHtml(color);
            Rectangle text = Rectangle.FromLTRB(swatch.Right + 4, 0, Math.Max(swatch.Right + 4, ClientSize.Width - ArrowWidth), ClientSize.Height);
            TextRenderer.DrawText(e.Graphics, name, Font, text, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            ControlPaint.DrawComboButton(e.Graphics, new Rectangle(ClientSize.Width - ArrowWidth - 1, 1, ArrowWidth, ClientSize.Height - 2),
                Enabled ? ButtonState.Flat : ButtonState.Inactive | ButtonState.Flat);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>The palette of a ColorPickEdit: rows of swatches and a "More Colors..." line.</summary>
    public class ColorPickEditControl : Control
    {
        private const int Cell = 16;
        private const int Gap = 2;
        private readonly RepositoryItemColorPickEdit properties;

        /// <summary>A rows x columns grid of values.</summary>
        public class Matrix<T>
        {
            private readonly T[,] cells;

            public Matrix(int rowCount, int columnCount)
            {
                cells = new T[rowCount, columnCount];
            }

            public int RowCount { get { return cells.GetLength(0); } }
            public int ColumnCount { get { return cells.GetLength(1); } }

            public T this[int row, int column]
            {
                get { return cells[row, column]; }
                set { cells[row, column] = value; }
            }
        }

        internal ColorPickEditControl(RepositoryItemColorPickEdit properties)
        {
            this.properties = properties;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
            int columns = Math.Max(properties.ThemeColors.ColumnCount, properties.StandardColors.ColumnCount);
            int rows = properties.ThemeColors.RowCount + properties.StandardColors.RowCount;
            Size = new Size(Gap + columns * (Cell + Gap), Gap + rows * (Cell + Gap) + 3 * Gap + MoreHeight);
        }

        /// <summary>Raised with the picked colour, or Color.Empty for "More Colors...".</summary>
        internal event Action<object, Color> ColorPicked;

        private int MoreHeight { get { return Font.Height + 6; } }

        private Rectangle MoreBounds { get { return new Rectangle(0, ClientSize.Height - MoreHeight, ClientSize.Width, MoreHeight); } }

        /// <summary>Row of the palette: theme rows first, then the standard rows.</summary>
        private Color GetColor(int row, int column, out bool exists)
        {
            ColorPickEditControl.Matrix<Color> m = properties.ThemeColors;
            if (row >= m.RowCount)
            {
                row -= m.RowCount;
                m = properties.StandardColors;
            }
            exists = row < m.RowCount && column < m.ColumnCount;
            return exists ? m[row, column] : Color.Empty;
        }

        private Rectangle CellBounds(int row, int column)
        {
            int extra = row >= properties.ThemeColors.RowCount ? Gap * 2 : 0;
            return new Rectangle(Gap + column * (Cell + Gap), Gap + row * (Cell + Gap) + extra, Cell, Cell);
        }

        private int RowCount { get { return properties.ThemeColors.RowCount + properties.StandardColors.RowCount; } }
        private int ColumnCount { get { return Math.Max(properties.ThemeColors.ColumnCount, properties.StandardColors.ColumnCount); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int row = 0; row < RowCount; row++)
                for (int column = 0; column < ColumnCount; column++)
                {
                    bool exists;
                    Color color = GetColor(row, column, out exists);
                    if (!exists)
                        continue;
                    Rectangle r = CellBounds(row, column);
                    using (SolidBrush brush = new SolidBrush(color.IsEmpty ? Color.White : color))
                        e.Graphics.FillRectangle(brush, r);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                }
            TextRenderer.DrawText(e.Graphics, "More Colors...", Font, MoreBounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (ColorPicked == null)
                return;
            if (MoreBounds.Contains(e.Location))
            {
                ColorPicked(this, Color.Empty);
                return;
            }
            for (int row = 0; row < RowCount; row++)
                for (int column = 0; column < ColumnCount; column++)
                {
                    bool exists;
                    Color color = GetColor(row, column, out exists);
                    if (exists && !color.IsEmpty && CellBounds(row, column).Contains(e.Location))
                    {
                        ColorPicked(this, color);
                        return;
                    }
                }
        }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The drop-down that holds a ColorPickEdit's palette.</summary>
    internal class ColorPopup : ToolStripDropDown
    {
        internal ColorPopup(Control palette)
        {
            Padding = Padding.Empty;
            ToolStripControlHost host = new ToolStripControlHost(palette);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            Items.Add(host);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The palette here holds only theme and standard colours; DevExpress also offers an Automatic
    /// colour and recent custom colours.
    /// </summary>
    public class RepositoryItemColorPickEdit : RepositoryItem
    {
        public RepositoryItemColorPickEdit()
        {
            ThemeColors = new ColorPickEditControl.Matrix<Color>(6, 10);
            StandardColors = new ColorPickEditControl.Matrix<Color>(1, 10);
        }

        /// <summary>The theme part of the palette, 6 rows of 10 colours.</summary>
        public ColorPickEditControl.Matrix<Color> ThemeColors { get; private set; }
        /// <summary>The standard row of the palette, 10 colours.</summary>
        public ColorPickEditControl.Matrix<Color> StandardColors { get; private set; }

        internal override BaseEdit CreateEditor() { return new ColorPickEdit(this); }
    }
}
