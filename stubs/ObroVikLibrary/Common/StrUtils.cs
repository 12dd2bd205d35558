// Stand-in for the maker's library string helpers (ObroVik.AddIns.Common.StrUtils).
using System;

namespace ObroVik.AddIns.Common
{
    public static class StrUtils
    {
        /// <summary>Compares two texts such as range addresses, ignoring case; null equals "".</summary>
        public static bool Equals(string text1, string text2)
        {
            return string.Equals(text1 ?? string.Empty, text2 ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}
