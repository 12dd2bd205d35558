// Stand-in for DevExpress.XtraTab (XtraTabControl, XtraTabPage): a container that shows only its
// selected page, filling it. Changing SelectedTabPage raises SelectedPageChanging (which may cancel)
// and then SelectedPageChanged. Each page's TabIndex is its position in TabPages. There are no tab
// headers: the wizard that uses it hides them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    public enum TabOrientation { Default, Vertical }

    public class XtraTabPage : Panel
    {
        private bool pageVisible = true;

        public XtraTabPage()
        {
            Visible = false;
        }

        /// <summary>False hides the page from navigation; it can still be selected by code.</summary>
        public bool PageVisible
        {
            get { return pageVisible; }
            set { pageVisible = value; }
        }
    }

    /// <summary>Arguments of a page event; no event of this stand-in raises it.</summary>
    public class TabPageEventArgs : EventArgs
    {
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        internal TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    /// <summary>Raised before the selected page changes; set Cancel to stay on PrevPage.</summary>
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        internal TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly List<XtraTabPage> pages = new List<XtraTabPage>();
        private readonly XtraTabControl owner;

        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }

        public int Count { get { return pages.Count; } }
        public XtraTabPage this[int index] { get { return pages[index]; } }

        public void Add(XtraTabPage page)
        {
            page.TabIndex = pages.Count;
            pages.Add(page);
            owner.OnPageAdded(page);
        }

        public void AddRange(XtraTabPage[] items)
        {
            foreach (XtraTabPage page in items)
                Add(page);
        }

        internal bool Contains(XtraTabPage page) { return pages.Contains(page); }

        public IEnumerator<XtraTabPage> GetEnumerator() { return pages.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return pages.GetEnumerator(); }
    }

    public class XtraTabControl : Control, ISupportInitialize
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        private XtraTabPage selectedPage;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
        }

        public event TabPageChangingEventHandler SelectedPageChanging;
        public event TabPageChangedEventHandler SelectedPageChanged;

        public XtraTabPageCollection TabPages { get; private set; }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public BorderStyles BorderStyle { get; set; }
        public BorderStyles BorderStylePage { get; set; }
        public TabOrientation HeaderOrientation { get; set; }
        public DefaultBoolean MultiLine { get; set; }
        public DefaultBoolean ShowTabHeader { get; set; }

        /// <summary>
        /// The page shown. Setting another page raises SelectedPageChanging (a handler may cancel or
        /// throw, which keeps the current page), then shows the page and raises SelectedPageChanged.
        /// </summary>
        public XtraTabPage SelectedTabPage
        {
            get { return selectedPage; }
            set
            {
                if (selectedPage == value)
                    return;
                XtraTabPage prev = selectedPage;
                if (prev != null && value != null && SelectedPageChanging != null)
                {
                    TabPageChangingEventArgs changing = new TabPageChangingEventArgs(prev, value);
                    SelectedPageChanging(this, changing);
                    if (changing.Cancel)
                        return;
                }
                selectedPage = value;
                ShowSelectedPage();
                if (SelectedPageChanged != null)
                    SelectedPageChanged(this, new TabPageChangedEventArgs(prev, value));
            }
        }

        internal void OnPageAdded(XtraTabPage page)
        {
            Controls.Add(page);
            if (selectedPage == null)
                selectedPage = page;
            ShowSelectedPage();
        }

        private void ShowSelectedPage()
        {
            foreach (XtraTabPage page in TabPages)
            {
                if (page == selectedPage)
                {
                    page.Bounds = DisplayRectangle;
                    page.Visible = true;
                }
                else
                    page.Visible = false;
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (selectedPage != null && TabPages.Contains(selectedPage))
                selectedPage.Bounds = DisplayRectangle;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
