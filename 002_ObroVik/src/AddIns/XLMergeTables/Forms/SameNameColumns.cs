using System;
using System.Collections.Generic;
using ObroVik.AddIns.XLMergeTables.Actions;

namespace ObroVik.AddIns.XLMergeTables.Forms
{
    /// <summary>
    /// Represents configuration of additional columns that can be marked as
    /// for updating or for grouping
    /// </summary>
    internal class SameNameColumns
    {
        /// <summary>
        /// Keys are actual column names in the master table
        /// Values are the matching columns in the dataset to merge
        /// </summary>
        public readonly Dictionary<String, xlColumnListItem> Columns;

        /// <summary>
        /// True when no master column found a same-name match in the last UpdateNames call.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Columns.Count == 0;
            }
        }

        public SameNameColumns()
        {
            // Keys compare ignoring case, so "Price" and "PRICE" are one key. Master column names
            // must therefore be unique ignoring case, or Add throws.
            Columns = new Dictionary<string, xlColumnListItem>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns whether a column with the given name was found
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns>True if the column name exists in the master table</returns>
        public bool NameExists(String columnName)
        {
            return Columns.ContainsKey(columnName);
        }

        /// <summary>
        /// Based on the column list of the master table, try to find all corresponding
        /// columns in the merge datasource
        /// </summary>
        /// <param name="lookupColumNames"></param>
        public void UpdateNames(xlColumnList masterColumns, xlColumnList lookupColumNames)
        {
            // Starts from empty so only pairs from the current two lists remain.
            Columns.Clear();

            String masterName;
            xlColumnListItem foundColumn;

            foreach (xlColumnListItem item in masterColumns)
            {
                masterName = item.ColumnName;

                // A null result is taken as no lookup column with this name, and that master
                // column is left out.
                foundColumn = lookupColumNames[masterName];

                if (foundColumn != null)
                {
                    Columns.Add(masterName, foundColumn);
                }
            }
        }
    }
}
