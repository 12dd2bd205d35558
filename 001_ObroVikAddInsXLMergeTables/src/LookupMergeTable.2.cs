/*
 * Acts as the lookup side of a merge: its unfiltered rows are indexed by key so that the master
 * table's Join can find matches, and the second id of each expression pair picks one of its
 * columns. The header flag is written both to the shared Options instance and to the base table.
 */
using System;
using System.Linq;
using ObroVik.AddIns.Common;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.XLMergeTables
{
    class LookupMergeTable : MergeTable
    {
        #region Public.Interface
        internal LookupMergeTable(SheetInfo sheet) : base(sheet)
        {
            searchIndex = new FastSearch<MergeDataRow>();
        }

        internal override bool HasHeader
        {
            get { return Options.Instance.LookupTableHasHeader; }
            set
            {
                Options.Instance.LookupTableHasHeader = value;
                base.HasHeader = value;
            }
        }

        internal override string Prefix
        {
            get { return "L"; }
        }

        protected override void CreateIndex()
        {
            foreach(MergeDataRow dataRow in dataRows){
                if (dataRow.State != DataRowState.Filtered)
                { searchIndex.Add(dataRow.Key, dataRow); }
            }
            // The index is sorted only after every row has been added, so it is complete before
            // Join searches it with FindEquals.
            searchIndex.Sort();
        }

        /// <summary>
        /// The expand flag is ignored here, and the lookup filter is only re-initialised.
        /// </summary>
        internal override void ToggleFilter(bool expand = false)
        {
            if (autoFilter != null)
            {
                autoFilter.InitFilter();
            }
        }

        public override string ToString()
        {
            return "Lookup Table";
        }

        internal override void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        {
            if (exp != null)
            {
                exp.Exec((masterID, lookupID) =>
                {
                    // Column ids are 1-based, so id 3 reads columns[2]; an id past the column
                    // count is skipped.
                    if (lookupID <= columns.Count)
                    {
                        MergeDataColumn column = columns[lookupID - 1];
                        action(column);
                    }
                    return false;
                });
            }
        }

        #endregion
    }
}
