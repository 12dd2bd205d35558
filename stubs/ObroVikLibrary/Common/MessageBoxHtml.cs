// Stand-in for the maker's library HTML message box (ObroVik.AddIns.Common.MessageBoxHtml): shows
// a message whose text may hold simple HTML. The stand-in shows it as plain text through Messages,
// so the Messages.Handler test hook answers it too.
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
    public static class MessageBoxHtml
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Messages.Show(null, GetTextFromHTML(text), caption, buttons, icon);
        }

        /// <summary>The text of an HTML fragment: line breaks and paragraph ends become new
        /// lines, other tags are dropped and entities decoded.</summary>
        public static string GetTextFromHTML(string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            string text = Regex.Replace(html, @"<br\s*/?>|</p\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text);
        }
    }
}
