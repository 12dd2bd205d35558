// Stand-in for the maker's library late-bound helpers (ObroVik.AddIns.XLCommon.XLCommonExtensionsMethods).
using System.Reflection;

namespace ObroVik.AddIns.XLCommon
{
    public static class XLCommonExtensionsMethods
    {
        /// <summary>Reads a public property by name, late-bound.</summary>
        public static object GetProperty(this object obj, string propertyName)
        {
            return obj.GetType().InvokeMember(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, obj, null);
        }
    }
}
