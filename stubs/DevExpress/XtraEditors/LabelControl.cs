// Stand-in for DevExpress.XtraEditors.LabelControl: paints its Text (tags removed when
// AllowHtmlString is set) and Appearance.Image with the font, colour and alignment of Appearance,
// and sizes itself to the text unless AutoSizeMode is None. GetViewInfo tells where the image is.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public class LabelControl : BaseControl
    {
        private LabelAutoSizeMode autoSizeMode;
        private bool allowHtmlString;

        public LabelControl()
        {
            BackColor = Color.Transparent;
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => { UpdateSize(); Invalidate(); };
        }

        public AppearanceObject Appearance { get; private set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; UpdateSize(); }
        }

        /// <summary>Text may hold tags (&lt;b&gt;, &lt;br&gt;, ...); they are not shown, &lt;br&gt; breaks the line.</summary>
        public bool AllowHtmlString
        {
            get { return allowHtmlString; }
            set { allowHtmlString = value; UpdateSize(); Invalidate(); }
        }

        /// <summary>Where the parts of the label are painted.</summary>
        public LabelControlViewInfo GetViewInfo()
        {
            LabelControlViewInfo info = new LabelControlViewInfo();
            info.ImageBounds = ImageBounds;
            return info;
        }

        private Font TextFont { get { return Appearance.GetFont(Font); } }

        private string ShownText
        {
            get
            {
                string text = Text ?? string.Empty;
                if (!allowHtmlString)
                    return text;
                // Tags are only removed in this stub, so bold, colour and other markup show as
                // plain text. DevExpress renders them.
                text = Regex.Replace(text, "<br\\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
                return Regex.Replace(text, "<[^>]*>", string.Empty);
            }
        }

        private Image Image { get { return Appearance.Options.UseImage ? Appearance.Image : null; } }

        private Rectangle ContentBounds
        {
            get { return new Rectangle(Padding.Left, Padding.Top, Math.Max(0, ClientSize.Width - Padding.Horizontal), Math.Max(0, ClientSize.Height - Padding.Vertical)); }
        }

        /// <summary>Width the image takes beside the text (with a gap), or 0.</summary>
        private int ImageSpace { get { return Image == null ? 0 : Image.Width + 4; } }

        /// <summary>The content area without the image's column when the image is on the left or right.</summary>
        private Rectangle TextBounds
        {
            get
            {
                Rectangle r = ContentBounds;
                ContentAlignment a = Appearance.ImageAlign;
                if (Image == null || (a & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                    return r;
                bool right = (a & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0;
                return new Rectangle(right ? r.Left : r.Left + ImageSpace, r.Top, Math.Max(0, r.Width - ImageSpace), r.Height);
            }
        }

        private Rectangle ImageBounds
        {
            get
            {
                Image image = Image;
                if (image == null)
                    return Rectangle.Empty;
                Rectangle r = ContentBounds;
                ContentAlignment a = Appearance.ImageAlign;
                int x = (a & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0 ? r.Right - image.Width
                    : (a & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0 ? r.Left + (r.Width - image.Width) / 2
                    : r.Left;
                int y = (a & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0 ? r.Bottom - image.Height
                    : (a & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0 ? r.Top + (r.Height - image.Height) / 2
                    : r.Top;
                return new Rectangle(x, y, image.Width, image.Height);
            }
        }

        private bool WrapByDefault { get { return autoSizeMode == LabelAutoSizeMode.None || autoSizeMode == LabelAutoSizeMode.Vertical; } }

        private TextFormatFlags Flags
        {
            get { return Appearance.TextOptions.GetFlags(HorzAlignment.Near, VertAlignment.Top, WrapByDefault); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateSize();
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateSize();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (autoSizeMode == LabelAutoSizeMode.Vertical)
                UpdateSize();
        }

        /// <summary>Default and Horizontal fit width and height to the text; Vertical fits the height.</summary>
        private void UpdateSize()
        {
            if (Appearance == null || autoSizeMode == LabelAutoSizeMode.None)
                return;
            string text = ShownText.Length == 0 ? " " : ShownText;
            if (autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                int width = Math.Max(1, Width - Padding.Horizontal - ImageSpace);
                Size s = TextRenderer.MeasureText(text, TextFont, new Size(width, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
                int height = s.Height + Padding.Vertical;
                if (Height != height)
                    Height = height;
            }
            else
            {
                Size s = TextRenderer.MeasureText(text, TextFont, Size.Empty, TextFormatFlags.NoPrefix);
                int height = Math.Max(s.Height, Image == null ? 0 : Image.Height);
                Size = new Size(Math.Max(s.Width + ImageSpace + Padding.Horizontal, MinimumSize.Width), height + Padding.Vertical);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color back = Appearance.GetBackColor(Color.Empty);
            if (!back.IsEmpty && back.A > 0)
                using (SolidBrush brush = new SolidBrush(back))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            Image image = Image;
            if (image != null)
                e.Graphics.DrawImage(image, ImageBounds);
            Color fore = Enabled ? Appearance.GetForeColor(ForeColor) : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, ShownText, TextFont, TextBounds, fore, Flags);
        }
    }
}
