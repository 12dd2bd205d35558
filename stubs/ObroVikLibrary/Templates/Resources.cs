// Stand-in for the maker's library template resources (global::AddIns.Templates.Properties.Resources):
// the skin pictures of the wizards. The pictures are not there, so every lookup finds nothing.
using System.Globalization;
using System.Resources;

namespace AddIns.Templates.Properties
{
    public class Resources
    {
        private static readonly ResourceManager resourceManager = new EmptyResourceManager();

        public static ResourceManager ResourceManager
        {
            get { return resourceManager; }
        }

        public static CultureInfo Culture { get; set; }

        private class EmptyResourceManager : ResourceManager
        {
            public override object GetObject(string name, CultureInfo culture)
            {
                return null;
            }

            public override string GetString(string name, CultureInfo culture)
            {
                return null;
            }
        }
    }
}
