// Stand-in for the maker's library trial message panel (ObroVik.AddIns.Templates.trialMessagePanel):
// fills the wizard while a trial copy runs, tells how many trial days are left, links to the buy
// page and raises OnMessagePanelClosed when the user goes on to the wizard.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Templates
{
    public class trialMessagePanel : UserControl
    {
        /// <summary>runCount: the trial runs so far, appended to the buy link as its label.
        /// The third argument (the caller passes false) is not used by the stand-in.</summary>
        public trialMessagePanel(int runCount, int trialDays, bool unused, string buyUrl)
        {
            Label text = new Label();
            text.Text = string.Format(ui.TrialDaysLeftFormat, trialDays);
            text.SetBounds(24, 24, 400, 40);

            LinkLabel buy = new LinkLabel();
            buy.Text = ui.btnBuy;
            buy.SetBounds(24, 72, 200, 20);
            string link = buyUrl + runCount;
            buy.LinkClicked += (sender, e) => Process.Start(link);

            Button close = new Button();
            close.Text = ui.btnContinue;
            close.SetBounds(24, 104, 100, 26);
            close.Click += (sender, e) => Close();

            Controls.AddRange(new Control[] { text, buy, close });
        }

        public event EventHandler OnMessagePanelClosed;

        private void Close()
        {
            Visible = false;
            EventHandler handler = OnMessagePanelClosed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
