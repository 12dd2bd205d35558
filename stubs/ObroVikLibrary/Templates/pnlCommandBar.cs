// Stand-in for the maker's library wizard toolbar (ObroVik.AddIns.Templates.pnlCommandBar): the
// About, Help, Support, Options, Activate and Notice buttons at the bottom of a wizard. The wizard
// handles their ItemClick events and sets their Visibility; UpdateState shows the visible ones.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Templates
{
    public class pnlCommandBar : UserControl
    {
        public BarButtonItem btnAbout;
        public BarButtonItem btnHelp;
        public BarButtonItem btnSupport;
        public BarButtonItem btnOptions;
        public BarButtonItem btnReg;
        public BarButtonItem btnShowNotice;

        private readonly FlowLayoutPanel panel = new FlowLayoutPanel();

        public pnlCommandBar(Form wizard)
        {
            Font = wizard.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.Transparent;
            panel.AutoSize = true;
            panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel.WrapContents = false;
            panel.Height = BarHeight;
            Controls.Add(panel);

            btnAbout = AddButton(ui.btnAbout, BarItemVisibility.Always);
            btnHelp = AddButton(ui.btnHelp, BarItemVisibility.Always);
            btnSupport = AddButton(ui.btnSupport, BarItemVisibility.Always);
            btnOptions = AddButton(ui.btnOptions, BarItemVisibility.Never);
            btnReg = AddButton(ui.btnActivate, BarItemVisibility.Always);
            btnShowNotice = AddButton(ui.btnNotice, BarItemVisibility.Never);
            UpdateState();
        }

        /// <summary>The toolbar's left offset in the wizard's bottom panel, scaled.</summary>
        public static int DpiWizardRightOffset
        {
            get { return DPIUtils.GetSizeFromDpiInt(8); }
        }

        /// <summary>The vertical shift of the toolbar after centring, scaled.</summary>
        public static int DpiWizardVertOffset
        {
            get { return DPIUtils.GetSizeFromDpiInt(1); }
        }

        public int BarHeight
        {
            get { return DPIUtils.GetSizeFromDpiInt(24); }
        }

        /// <summary>Shows the buttons whose Visibility is not Never.</summary>
        public void UpdateState()
        {
            foreach (Control link in panel.Controls)
                link.Visible = ((BarButtonItem)link.Tag).Visibility != BarItemVisibility.Never;
        }

        private BarButtonItem AddButton(string caption, BarItemVisibility visibility)
        {
            BarButtonItem item = new BarButtonItem();
            item.Caption = caption;
            item.Visibility = visibility;
            LinkLabel link = new LinkLabel();
            link.AutoSize = true;
            link.Text = caption;
            link.Tag = item;
            link.Margin = new Padding(0, DPIUtils.GetSizeFromDpiInt(4), DPIUtils.GetSizeFromDpiInt(10), 0);
            link.LinkClicked += (sender, e) => item.PerformClick();
            panel.Controls.Add(link);
            return item;
        }
    }
}
