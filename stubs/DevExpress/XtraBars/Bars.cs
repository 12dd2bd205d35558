// Stand-in for DevExpress.XtraBars (BarManager, Bar, BarButtonItem, dock controls): a bar shows the
// captions of the visible items of its links as buttons of a ToolStrip placed in its
// StandaloneBarDockControl, in rows for a multi-line bar; clicking a button raises the item's ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// DevExpress also has OnlyInCustomizing and OnlyInRuntime; this stub has only these two.
    /// </summary>
    public enum BarItemVisibility { Always, Never }

    /// <summary>
    /// DevExpress also docks bars at the Top, Bottom, Left and Right; this stub shows a bar only in
    /// a StandaloneBarDockControl.
    /// </summary>
    public enum BarDockStyle { None, Standalone }

    /// <summary>
    /// Carries nothing in this stub; DevExpress gives the clicked Item and Link.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public abstract class BarItem : Component
    {
        private string caption = string.Empty;
        private Image glyph;
        private string hint;
        private BarItemVisibility visibility = BarItemVisibility.Always;

        internal event EventHandler Changed;

        public event ItemClickEventHandler ItemClick;

        public string Name { get; set; }
        public int Id { get; set; }
        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; OnChanged(); } }
        public string Hint { get { return hint; } set { hint = value; OnChanged(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; OnChanged(); } }

        /// <summary>Raises ItemClick, as a click on the item's button does.</summary>
        public void PerformClick()
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs());
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>One item shown by a bar.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public class LinksInfo : IEnumerable<LinkPersistInfo>
    {
        private readonly List<LinkPersistInfo> links = new List<LinkPersistInfo>();
        private readonly Bar owner;

        internal LinksInfo(Bar owner) { this.owner = owner; }

        public void AddRange(LinkPersistInfo[] items)
        {
            links.AddRange(items);
            owner.OnLinksChanged();
        }

        public IEnumerator<LinkPersistInfo> GetEnumerator() { return links.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return links.GetEnumerator(); }
    }

    public class BarOptionsBar
    {
        /// <summary>
        /// Only MultiLine has any effect in this stub; DevExpress also applies the others, for
        /// instance UseWholeRow stretching the bar over its dock row.
        /// </summary>
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A tool bar: the buttons of its links, shown in its StandaloneBarDockControl.</summary>
    public class Bar
    {
        private readonly List<BarItem> watched = new List<BarItem>();
        private StandaloneBarDockControl dockControl;

        public Bar()
        {
            LinksPersistInfo = new LinksInfo(this);
            OptionsBar = new BarOptionsBar();
        }

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public Point FloatLocation { get; set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarOptionsBar OptionsBar { get; private set; }

        public StandaloneBarDockControl StandaloneBarDockControl
        {
            get { return dockControl; }
            set
            {
                if (dockControl != null)
                    dockControl.SetBar(null);
                dockControl = value;
                if (dockControl != null)
                    dockControl.SetBar(this);
            }
        }

        internal void OnLinksChanged()
        {
            foreach (BarItem item in watched)
                item.Changed -= OnItemChanged;
            watched.Clear();
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                link.Item.Changed += OnItemChanged;
                watched.Add(link.Item);
            }
            OnItemChanged(this, EventArgs.Empty);
        }

        private void OnItemChanged(object sender, EventArgs e)
        {
            if (dockControl != null)
                dockControl.SetBar(this);
        }
    }

    public class BarDockControl : Control
    {
    }

    /// <summary>Shows one bar as a row of buttons, wherever the control is placed.</summary>
    public class StandaloneBarDockControl : BarDockControl
    {
        private readonly ToolStrip strip;

        public StandaloneBarDockControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => { if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor; };
            strip = new ToolStrip();
            strip.Font = AppearanceObject.DefaultFont;
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Dock = DockStyle.Fill;
            strip.RenderMode = ToolStripRenderMode.System;
            strip.CanOverflow = false;
            Controls.Add(strip);
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>Rebuilds the buttons from the visible items of bar and grows to show them all: in
        /// one row, or, for a multi-line bar, in as many rows of the control's width as they need.</summary>
        internal void SetBar(Bar bar)
        {
            strip.Items.Clear();
            if (bar == null)
                return;
            strip.LayoutStyle = bar.OptionsBar.MultiLine ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
            foreach (LinkPersistInfo link in bar.LinksPersistInfo)
            {
                BarItem item = link.Item;
                if (item.Visibility == BarItemVisibility.Never)
                    continue;
                // The caption, sized to its text (the glyphs here are blank placeholders).
                ToolStripButton button = new ToolStripButton(item.Caption);
                button.AutoSize = false;
                button.Size = TextRenderer.MeasureText(item.Caption, strip.Font) + new Size(6, 2);
                button.Margin = Padding.Empty;
                button.ToolTipText = item.Hint;
                button.Click += (s, e) => item.PerformClick();
                strip.Items.Add(button);
            }
            Size preferred = strip.GetPreferredSize(bar.OptionsBar.MultiLine ? new Size(Width, 0) : Size.Empty);
            Size = new Size(Math.Max(bar.OptionsBar.MultiLine ? Width : MinimumSize.Width, preferred.Width), Math.Max(MinimumSize.Height, preferred.Height));
        }
    }

    public class Bars
    {
        private readonly List<Bar> bars = new List<Bar>();
        public void AddRange(Bar[] items) { bars.AddRange(items); }
    }

    public class BarItems
    {
        private readonly List<BarItem> items = new List<BarItem>();
        public void AddRange(BarItem[] values) { items.AddRange(values); }
    }

    public class BarDockControls : IEnumerable<BarDockControl>
    {
        private readonly List<BarDockControl> controls = new List<BarDockControl>();
        public void Add(BarDockControl control) { controls.Add(control); }
        public IEnumerator<BarDockControl> GetEnumerator() { return controls.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return controls.GetEnumerator(); }
    }

    /// <summary>Owns the bars, items and dock controls of a form or user control.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager()
        {
            Bars = new Bars();
            Items = new BarItems();
            DockControls = new BarDockControls();
        }

        public BarManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public Bars Bars { get; private set; }
        public BarItems Items { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public Control Form { get; set; }
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public int MaxItemId { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
