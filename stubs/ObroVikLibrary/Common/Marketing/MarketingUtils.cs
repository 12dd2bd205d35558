// Stand-in for the maker's library marketing notices (ObroVik.AddIns.Common.Marketing): asks
// whether a notice is available and shows it. The stand-in has no notice source, so the check
// completes with no notice available, and showing the notice says so.
using System;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Common.Marketing
{
    public class CheckCompleteEventArgs : EventArgs
    {
        public CheckCompleteEventArgs(bool available)
        {
            Available = available;
        }

        public bool Available { get; private set; }
    }

    public static class MarketingUtils
    {
        public static event EventHandler<CheckCompleteEventArgs> CheckComplete;

        /// <summary>Checks for a notice and raises CheckComplete with the answer.</summary>
        public static void IsNoticeAvailable(bool activatedVersion)
        {
            EventHandler<CheckCompleteEventArgs> handler = CheckComplete;
            if (handler != null)
                handler(null, new CheckCompleteEventArgs(false));
        }

        /// <summary>Shows a notice after a run when one is available; there is none here.</summary>
        public static void ShowMarketingNoticeIfNeeded(AdxThreadInfoProperties properties)
        {
        }

        public static void ShowMarketingNotice()
        {
            Messages.ShowInformation(messages.NoNotice, string.Empty);
        }
    }
}
