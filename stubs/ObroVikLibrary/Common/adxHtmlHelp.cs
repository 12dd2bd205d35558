// Stand-in for the maker's library help opener (ObroVik.AddIns.Common.adxHtmlHelp): opens a help
// page with the system's browser; when nothing can open it, nothing happens.
using System;
using System.Diagnostics;

namespace ObroVik.AddIns.Common
{
    public static class adxHtmlHelp
    {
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
