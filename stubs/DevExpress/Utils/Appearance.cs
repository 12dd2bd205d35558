// Stand-in for DevExpress.Utils appearance types (AppearanceObject, its options and text options,
// the alignment enums, KeyShortcut) and DevExpress.Utils.Drawing (GraphicsCache and the painted
// element infos): plain holders of colours, font, alignment and bounds that the stand-in controls
// read when they paint.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False }

    public enum HorzAlignment { Default, Near, Far }

    public enum VertAlignment { Default, Top, Center }

    public enum WordWrap { Default, Wrap, NoWrap }

    public class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        private bool useFont, useForeColor, useBackColor, useImage, useTextOptions;

        internal AppearanceOptions(AppearanceObject owner) { this.owner = owner; }

        public bool UseFont { get { return useFont; } set { useFont = value; owner.OnChanged(); } }
        public bool UseForeColor { get { return useForeColor; } set { useForeColor = value; owner.OnChanged(); } }
        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; owner.OnChanged(); } }
        public bool UseImage { get { return useImage; } set { useImage = value; owner.OnChanged(); } }
        public bool UseTextOptions { get { return useTextOptions; } set { useTextOptions = value; owner.OnChanged(); } }
    }

    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;

        internal TextOptions(AppearanceObject owner) { this.owner = owner; }

        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; owner.Options.UseTextOptions = true; } }
        public VertAlignment VAlignment { get { return vAlignment; } set { vAlignment = value; owner.Options.UseTextOptions = true; } }
        public WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; owner.Options.UseTextOptions = true; } }

        internal void Assign(TextOptions source)
        {
            hAlignment = source.hAlignment;
            vAlignment = source.vAlignment;
            wordWrap = source.wordWrap;
        }

        /// <summary>Text flags for TextRenderer; Default values fall back to the given ones.</summary>
        internal TextFormatFlags GetFlags(HorzAlignment defH, VertAlignment defV, bool defWrap)
        {
            HorzAlignment h = hAlignment == HorzAlignment.Default ? defH : hAlignment;
            VertAlignment v = vAlignment == VertAlignment.Default ? defV : vAlignment;
            bool wrap = wordWrap == WordWrap.Default ? defWrap : wordWrap == WordWrap.Wrap;
            TextFormatFlags flags = TextFormatFlags.NoPrefix;
            flags |= h == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
            flags |= v == VertAlignment.Center ? TextFormatFlags.VerticalCenter : TextFormatFlags.Top;
            flags |= wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            return flags;
        }
    }

    /// <summary>
    /// Colours, font, image and text layout of a painted element. Setting a value also turns on
    /// its Use flag; Changed tells the owning control to repaint.
    /// </summary>
    public class AppearanceObject
    {
        /// <summary>DevExpress's default font, which its controls and forms take where no font is set.</summary>
        internal static readonly Font DefaultFont = new Font("Tahoma", 8.25F);

        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;
        private Font font;
        private Image image;
        private ContentAlignment imageAlign = ContentAlignment.MiddleLeft;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
            TextOptions = new TextOptions(this);
        }

        internal event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; } }
        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; } }
        public Font Font { get { return font; } set { font = value; Options.UseFont = value != null; } }
        public Image Image { get { return image; } set { image = value; Options.UseImage = value != null; } }
        /// <summary>Where a label puts its Image.</summary>
        public ContentAlignment ImageAlign { get { return imageAlign; } set { imageAlign = value; OnChanged(); } }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        /// <summary>Takes over only the values that source marks as used.</summary>
        internal void Combine(AppearanceObject source)
        {
            if (source == null)
                return;
            if (source.Options.UseForeColor) ForeColor = source.ForeColor;
            if (source.Options.UseBackColor) BackColor = source.BackColor;
            if (source.Options.UseFont) Font = source.Font;
            if (source.Options.UseImage) Image = source.Image;
            if (source.Options.UseTextOptions) TextOptions.Assign(source.TextOptions);
        }

        internal Font GetFont(Font defaultFont) { return Options.UseFont && font != null ? font : defaultFont; }
        internal Color GetForeColor(Color defaultColor) { return Options.UseForeColor && !foreColor.IsEmpty ? foreColor : defaultColor; }
        internal Color GetBackColor(Color defaultColor) { return Options.UseBackColor && !backColor.IsEmpty ? backColor : defaultColor; }

        /// <summary>A string format matching the text options (near, centred vertically, no wrap by default).</summary>
        public StringFormat GetStringFormat()
        {
            StringFormat format = new StringFormat();
            format.Alignment = ToStringAlignment(TextOptions.HAlignment == HorzAlignment.Default ? HorzAlignment.Near : TextOptions.HAlignment);
            VertAlignment v = TextOptions.VAlignment == VertAlignment.Default ? VertAlignment.Center : TextOptions.VAlignment;
            format.LineAlignment = v == VertAlignment.Top ? StringAlignment.Near : StringAlignment.Center;
            if (TextOptions.WordWrap != WordWrap.Wrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;
            return format;
        }

        private static StringAlignment ToStringAlignment(HorzAlignment h)
        {
            return h == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
        }

        /// <summary>Fills bounds with BackColor; an empty or transparent colour draws nothing.</summary>
        public void DrawBackground(GraphicsCache cache, Rectangle bounds)
        {
            if (backColor.IsEmpty || backColor.A == 0)
                return;
            using (SolidBrush brush = new SolidBrush(backColor))
                cache.Graphics.FillRectangle(brush, bounds);
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal, Disabled }

    /// <summary>Holds the Graphics a custom-draw handler paints on, with a few drawing helpers.</summary>
    public class GraphicsCache
    {
        internal GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; private set; }

        public void FillRectangle(Brush brush, Rectangle bounds) { Graphics.FillRectangle(brush, bounds); }

        public void DrawString(string text, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            Graphics.DrawString(text, font, brush, bounds, format);
        }

        public Brush GetSolidBrush(Color color) { return new SolidBrush(color); }
    }

    /// <summary>Bounds of a painted element.</summary>
    public class GraphicsInfoArgs
    {
        public Rectangle Bounds { get; set; }
    }

    /// <summary>A painted element with its state (normal, hot, pressed, disabled).</summary>
    public class ObjectInfoArgs : GraphicsInfoArgs
    {
        public ObjectState State { get; set; }
    }

    /// <summary>The sort arrow of a column header; empty Bounds hide it.</summary>
    public class SortedShapeObjectInfoArgs : ObjectInfoArgs
    {
    }

    /// <summary>A part painted inside another element (for example a header's sort arrow).</summary>
    public class DrawElementInfo
    {
        internal DrawElementInfo(ObjectInfoArgs elementInfo) { ElementInfo = elementInfo; }
        public ObjectInfoArgs ElementInfo { get; private set; }
    }
}
