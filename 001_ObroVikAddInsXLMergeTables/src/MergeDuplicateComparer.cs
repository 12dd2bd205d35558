/*
 * Orders duplicate ranges by ascending MasterID, so that a sort puts them in master row order.
 */
using System.Collections.Generic;

namespace ObroVik.AddIns.XLMergeTables
{
    class MergeDuplicateComparer : IComparer<MergeDuplicateRange>
    {
        public int Compare(MergeDuplicateRange x, MergeDuplicateRange y)
        {
            return x.MasterID - y.MasterID;
        }
    }
}
