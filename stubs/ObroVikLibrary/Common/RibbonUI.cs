// Stand-in for the maker's library ribbon layout (ObroVik.AddIns.Common.RibbonUI): the ids and
// captions of the shared tab and groups that the maker's add-ins put their buttons in.
using TL = ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Common
{
    public static class RibbonUI
    {
        /// <summary>One ribbon control of the shared layout.</summary>
        public class Item
        {
            internal Item(string id, string caption)
            {
                Id = id;
                Caption = caption;
            }

            public string Id { get; private set; }

            public string Caption { get; private set; }

            /// <summary>The id by which another add-in's control is placed next to this one.</summary>
            public string IdQ
            {
                get { return Id; }
            }
        }

        public static readonly Item TabIxnenex = new Item("TabIxnenex", TL.ui.RibbonTabSingleName);
        public static readonly Item GroupMerge = new Item("TabIxnenex.GroupMerge", "Merge");
        public static readonly Item GroupDedupe = new Item("TabIxnenex.GroupDedupe", "Dedupe");
    }
}
