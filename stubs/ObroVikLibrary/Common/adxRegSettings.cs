// Stand-in for the maker's library registry settings (ObroVik.AddIns.Common.adxRegSettings):
// where an add-in keeps its options under HKEY_CURRENT_USER.
namespace ObroVik.AddIns.Common
{
    public static class adxRegSettings
    {
        /// <summary>The options key of a product under HKEY_CURRENT_USER, e.g.
        /// Software\ObroVik\Merge Tables\Options, with the sub-key appended when one is given.</summary>
        public static string GetOptionsRegistryKey(string productName, string subKey)
        {
            string key = @"Software\ObroVik\" + productName + @"\Options";
            return string.IsNullOrEmpty(subKey) ? key : key + @"\" + subKey;
        }
    }
}
