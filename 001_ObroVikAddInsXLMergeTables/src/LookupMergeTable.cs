/*
 * Defines the lookup side of a merge: the table whose rows are matched against the master's rows
 * and whose columns supply the copied values. Its constructor creates a search index, and
 * CreateIndex fills it by key and sorts it, so the master's Join can look rows up through
 * SearchIndex. Column enumeration picks columns by the lookup-side index of each expression pair.
 */
using System;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class LookupMergeTable : MergeTable 
    {
        #region Constructor
        internal LookupMergeTable(SheetInfo sheet)
            : base(sheet)
        {
            // The index is created empty here and is filled only by CreateIndex.
            searchIndex = new FastSearch<MergeDataRow>();
        }
        #endregion

        #region Accessors
        internal override string Prefix { get { return "L"; } }
        #endregion

        #region CreateIndex
        /// <summary>
        /// Rows in the Filtered state are left out, so the master can never match them.
        /// </summary>
        protected override void CreateIndex()
        {
            foreach (MergeDataRow dataRow in dataRows)
                if (dataRow.State != DataRowState.Filtered)
                    searchIndex.Add(dataRow.Key, dataRow);

            // The sort runs once, after every key has been added, instead of once per insert.
            searchIndex.Sort();
        }
        #endregion

        #region ToggleFilter
        /// <summary>
        /// The expand flag is ignored: the lookup table only re-initialises its auto filter and
        /// never expands or collapses it.
        /// </summary>
        internal override void ToggleFilter(bool expand = false)
        {
            if(autoFilter != null)
                autoFilter.InitFilter();
        }
        #endregion
        
        #region ToString
        public override string ToString()
        {
            return "Lookup Table";
        }
        #endregion

        #region EnumColumn
        internal override void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        {
            if (exp != null)
            {
                // Only lookupID is used and it is 1-based, so lookupID 3 maps to columns[2]. IDs
                // above the column count are skipped without a call to action.
                exp.Exec((int masterID, int lookupID) =>
                {
                    if (lookupID <= columns.Count)
                    {
                        MergeDataColumn column = columns[lookupID - 1];
                        action(column);
                    }
                    // False tells Exec to go on with the next pair.
                    return false;
                }
                );
            }
        }
        #endregion
    }
}
