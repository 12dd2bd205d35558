// Stand-in for DevExpress.Utils tool tips (SuperToolTip, ToolTipItem, ToolTipController and its
// show arguments): a super tip is a list of text/image items, and the controller shows it in a
// small borderless window at a screen point until the delay runs out or the mouse leaves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipType { Default, SuperTip }

    public enum ToolTipStyle { Default, WindowsXP, Windows7 }

    public class ToolTipItem : IDisposable
    {
        public ToolTipItem() { Appearance = new AppearanceObject(); }
        public AppearanceObject Appearance { get; private set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public void Dispose() { }
    }

    public class ToolTipItemCollection : IEnumerable<ToolTipItem>
    {
        private readonly List<ToolTipItem> items = new List<ToolTipItem>();
        public int Count { get { return items.Count; } }
        public void Add(ToolTipItem item) { items.Add(item); }
        public void Clear() { items.Clear(); }
        public IEnumerator<ToolTipItem> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class SuperToolTip : IDisposable
    {
        public SuperToolTip()
        {
            Items = new ToolTipItemCollection();
            DistanceBetweenItems = 4;
        }
        public ToolTipItemCollection Items { get; private set; }
        public int DistanceBetweenItems { get; set; }
        public void Dispose() { }
    }

    /// <summary>What is about to be shown; BeforeShow handlers may change the style and colours.</summary>
    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs() { Appearance = new AppearanceObject(); }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        /// <summary>
        /// The style set here is not used when drawing in this stub; DevExpress draws the tip in
        /// the chosen style.
        /// </summary>
        public ToolTipStyle ToolTipStyle { get; set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    /// <summary>The tip of an object under the mouse: its text and an optional picture.</summary>
    public class ToolTipControlInfo
    {
        /// <summary>
        /// obj is dropped in this stub; DevExpress keeps it to tell one hovered object from the
        /// next.
        /// </summary>
        public ToolTipControlInfo(object obj, string text)
        {
            Text = text;
        }
        public string Text { get; private set; }
        public Image ToolTipImage { get; set; }
    }

    /// <summary>Asks which tip belongs to the point under the mouse; handlers set Info.</summary>
    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point controlMousePosition)
        {
            SelectedControl = control;
            ControlMousePosition = controlMousePosition;
        }
        public Control SelectedControl { get; private set; }
        public Point ControlMousePosition { get; private set; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>
    /// Shows super tips. DefaultController is the one every control uses unless it has its own.
    /// </summary>
    public class ToolTipController : Component
    {
        private static readonly ToolTipController defaultController = new ToolTipController();
        private DevExpress.Utils.Internal.ToolTipWindow window;

        public ToolTipController()
        {
            Appearance = new AppearanceObject();
            AppearanceTitle = new AppearanceObject();
            AutoPopDelay = 5000;
            InitialDelay = 500;
            ReshowDelay = 100;
        }

        public ToolTipController(IContainer container) : this()
        {
            container.Add(this);
        }

        public static ToolTipController DefaultController { get { return defaultController; } }

        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceTitle { get; private set; }
        public int AutoPopDelay { get; set; }
        /// <summary>
        /// InitialDelay and ReshowDelay are only stored in this stub; DevExpress waits by them
        /// before showing a tip on hover.
        /// </summary>
        public int InitialDelay { get; set; }
        public int ReshowDelay { get; set; }
        public ToolTipStyle ToolTipStyle { get; set; }
        public ToolTipType ToolTipType { get; set; }

        public event ToolTipControllerBeforeShowEventHandler BeforeShow;
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        /// <summary>Raises GetActiveObjectInfo for a point of control; the tip a handler gives, or null.</summary>
        internal ToolTipControlInfo GetObjectInfo(Control control, Point controlPoint)
        {
            if (GetActiveObjectInfo == null)
                return null;
            ToolTipControllerGetActiveObjectInfoEventArgs args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, controlPoint);
            GetActiveObjectInfo(this, args);
            return args.Info;
        }

        /// <summary>Raises BeforeShow, then shows the super tip of args with its top-left corner near
        /// screenPoint.</summary>
        public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPoint)
        {
            HideHint();
            if (args == null || args.SuperTip == null || args.SuperTip.Items.Count == 0)
                return;
            args.Appearance.Combine(Appearance);
            if (BeforeShow != null)
                BeforeShow(this, args);
            window = new DevExpress.Utils.Internal.ToolTipWindow(args.SuperTip, args.Appearance, AutoPopDelay);
            window.FormClosed += (s, e) => { if (window == s) window = null; };
            window.Location = new Point(screenPoint.X + 12, screenPoint.Y + 16);
            window.Show();
        }

        internal void HideHint()
        {
            if (window != null)
            {
                DevExpress.Utils.Internal.ToolTipWindow w = window;
                window = null;
                w.Close();
                w.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                HideHint();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Utils.Internal
{
    /// <summary>Borderless window that paints the items of a super tip one under another.</summary>
    internal class ToolTipWindow : Form
    {
        private const int Margin4 = 6;
        private readonly AppearanceObject appearance;
        private readonly Timer timer;

        internal ToolTipWindow(SuperToolTip superTip, AppearanceObject appearance, int autoPopDelay)
        {
            SuperTip = superTip;
            this.appearance = appearance;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            BackColor = SystemColors.Info;
            ForeColor = SystemColors.InfoText;
            if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty)
                BackColor = appearance.BackColor;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            ClientSize = Measure();
            timer = new Timer();
            timer.Interval = autoPopDelay > 0 ? autoPopDelay : 5000;
            timer.Tick += (s, e) => Close();
            timer.Start();
        }

        internal SuperToolTip SuperTip { get; private set; }

        protected override bool ShowWithoutActivation { get { return true; } }

        private Font ItemFont(ToolTipItem item)
        {
            return item.Appearance.GetFont(appearance.GetFont(Font));
        }

        private Size Measure()
        {
            int width = 0, height = Margin4;
            foreach (ToolTipItem item in SuperTip.Items)
            {
                Size s = ItemSize(item);
                width = Math.Max(width, s.Width);
                height += s.Height + SuperTip.DistanceBetweenItems;
            }
            return new Size(width + 2 * Margin4, height - SuperTip.DistanceBetweenItems + Margin4);
        }

        private Size ItemSize(ToolTipItem item)
        {
            Size text = string.IsNullOrEmpty(item.Text) ? Size.Empty
                : TextRenderer.MeasureText(item.Text, ItemFont(item), new Size(400, int.MaxValue), TextFormatFlags.WordBreak);
            Size image = item.Image != null ? item.Image.Size : Size.Empty;
            return new Size(Math.Max(text.Width, image.Width), text.Height + image.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Margin4;
            foreach (ToolTipItem item in SuperTip.Items)
            {
                Size s = ItemSize(item);
                if (item.Image != null)
                {
                    e.Graphics.DrawImage(item.Image, Margin4, y, item.Image.Width, item.Image.Height);
                    y += item.Image.Height;
                }
                if (!string.IsNullOrEmpty(item.Text))
                {
                    Color color = item.Appearance.GetForeColor(appearance.GetForeColor(ForeColor));
                    Rectangle r = new Rectangle(Margin4, y, ClientSize.Width - 2 * Margin4, s.Height - (item.Image != null ? item.Image.Height : 0));
                    TextRenderer.DrawText(e.Graphics, item.Text, ItemFont(item), r, color, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
                    y += r.Height;
                }
                y += SuperTip.DistanceBetweenItems;
            }
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
