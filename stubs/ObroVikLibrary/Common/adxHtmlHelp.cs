// Stand-in for the maker's library help opener (ObroVik.AddIns.Common.adxHtmlHelp): opens a help
// page with the system's browser; when nothing can open it, nothing happens. Stand-in-only test
// hook: when adxHtmlHelp.Handler is set, it gets the page instead of the browser.
using System;
using System.Diagnostics;

namespace ObroVik.AddIns.Common
{
    public static class adxHtmlHelp
    {
        /// <summary>Stand-in-only test hook: receives the page instead of the browser.</summary>
        public static Action<string> Handler;

        /// <summary>Opens the help page.</summary>
        public static void ShowHelp(string link)
        {
            ShowHelpWithHostVersion(link, string.Empty);
        }

        /// <summary>Opens the help page for the given Excel version (none: the plain page).</summary>
        public static void ShowHelpWithHostVersion(string link, string hostVersion)
        {
            if (string.IsNullOrEmpty(link))
                return;
            string url = string.IsNullOrEmpty(hostVersion)
                ? link
                : link + (link.Contains("?") ? "&" : "?") + "ver=" + Uri.EscapeDataString(hostVersion);
            if (Handler != null)
            {
                Handler(url);
                return;
            }
            try
            {
                Process.Start(url);
            }
            catch (Exception)
            {
            }
        }
    }
}
