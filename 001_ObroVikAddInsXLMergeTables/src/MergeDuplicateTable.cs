/*
 * Collects the duplicate rows found by a merge and inserts them into the worksheet as extra rows
 * of the master table. The constructor asks the master table for its duplicate groups, keeps each
 * group that still has rows in the Duplicated state, and works out the sheet row and column where
 * the table body begins. UpdateColumn is then called per matched column to copy lookup values into
 * every group's buffer. SetData finally inserts the buffers, either as one block after the last
 * table row or group by group after each master row. Collected rows move to the Joined state, so a
 * later collection skips them.
 */
using System;
using ObroVik.AddIns.XLMergeTables.Localization;
using ObroVik.AddIns.Common;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;

namespace ObroVik.AddIns.XLMergeTables
{
    internal class MergeDuplicateTable
    {
        private List<MergeDuplicateRange> duplicates;
        private SheetInfo si;
        private MergeTable masterTable;
        private int offsetRow; // offset to insert Empty Rows
        private int offsetCol; // offset to insert Empty Columns
        /// <summary>
        /// Total number of rows to insert, summed over all groups; zero once Dispose has cleared
        /// the list.
        /// </summary>
        internal int RowsCount
        {
            get
            {
                int result = 0;
                if (duplicates != null)
                    duplicates.ForEach(d => { result += d.RowsCount; });
                return result;
            }
        }

        internal MergeDuplicateTable(MergeTable master)
        {

            offsetRow = 1;
            offsetCol = 1;

            masterTable = master;
            si = master.SheetInfo;
            duplicates = new List<MergeDuplicateRange>();

            masterTable.EnumDuplicates(
                d =>
                {
                    // A group with no rows left in the Duplicated state is dropped.
                    var r = new MergeDuplicateRange(this, d, master.Columns.Count);
                    if (r.RowsCount > 0)
                        duplicates.Add(r);
                }
            );

            if (duplicates.Count > 0)
                masterTable.DataChanged = true;

            // x and y are taken as the selection's top row and left column. offsetRow becomes the
            // sheet row just above the first body row: a selection starting at row 5 with one
            // header row gives offsetRow 5, so body row n sits at sheet row 5 + n.
            ExcelHelper.GetMetric(masterTable.Selection,
                (x, y, cx, cy) =>
                {
                    offsetRow = x;
                    if (masterTable.HasHeader)
                        offsetRow = x + masterTable.HeaderRowsCount;
                    offsetRow--;
                    offsetCol = y;
                }
            );
        }

        internal void Dispose()
        {
            duplicates = null;
        }

        internal void UpdateColumn(MergeTable lookupTable, int masterID, MergeDataColumn lookupColumn)
        {
            if (duplicates.Count > 0)
                duplicates.ForEach(d => { d.UpdateValues(lookupTable, masterID, lookupColumn); });
        }

        /// <summary>
        /// Inserts count rows after body row start, spanning the table's columns, and hands the new
        /// range to getRange. offsetRow then grows by count, because the rows below have moved down
        /// while later start values still count rows of the unchanged table. Insert errors are
        /// shown to the user and make the method return false.
        /// </summary>
        private bool GetInsertRange(int start, int count, Action<Range> getRange)
        {
            var result = true;
            _Worksheet ws = masterTable.SheetInfo.WorkSheet;
            if (ws != null)
            {
                Range firstCell = ExcelHelper.GetRange(ws, offsetRow + start, offsetCol, 0, masterTable.Columns.Count - 1);
                if (firstCell != null)
                {
                    Range range = ExcelHelper.InsertRowsAfter(firstCell, count, -1, (error) =>
                    {
                        Messages.ShowInformation(error.Message, strings.ProductNameShort);
                        result = false;
                    });

                    if (range != null)
                    {
                        if (getRange != null)
                            getRange(range);
                        offsetRow += count;
                        Marshal.ReleaseComObject(range);
                    }
                    Marshal.ReleaseComObject(firstCell);
                }
            }
            return result;
        }

        internal void SetData()
        {
            if (duplicates.Count > 0)
            {
                MergeStatistic stat = ActionProcess.Instance.Statistic;
                // Groups are sorted before inserting, since each insert shifts offsetRow for the
                // ones that follow.
                duplicates.Sort(new MergeDuplicateComparer());
                bool inserted;
                // All groups are stacked into a single array and inserted after the last body row
                // (masterTable.RowsCount), so one insert covers them all.
                if (Options.Instance.AddDuplicateRowsToTheEnd)
                {
                    int rowsCount = 0;
                    duplicates.ForEach(d => { rowsCount += d.RowsCount; });

                    object[,] values = (object[,])Array.CreateInstance(typeof(object), new int[] { rowsCount, masterTable.Columns.Count }, new int[] { 1, 1 });
                    int startRow = 1;

                    duplicates.ForEach(
                        d => d.CopyValuesTo(values, ref startRow)
                    );
                    
                    inserted = GetInsertRange(masterTable.RowsCount, rowsCount,
                      (range) =>
                      {
                        range.set_Value(Missing.Value, values);
                        ExcelHelper.FillBackground(range, System.Drawing.Color.Empty);
                      }
                    );
                    if (inserted)
                    {
                        stat.AddedRows += rowsCount;
                        // The table size grows by the inserted rows so later size-dependent work
                        // sees them.
                        masterTable.UpdateSize(rowsCount, 0);
                    }
                    values = null;
                }
                else
                    foreach (var d in duplicates)
                        if (d.RowsCount > 0)
                        {
                            // Each group goes right after its master row, taken from the JoinID of
                            // its first row. The first failed insert stops the remaining groups.
                            int row = d.MasterID;
                            int count = d.RowsCount;
                            inserted = GetInsertRange(row, count, (range) => { d.SetData(range); });
                            if (!inserted)
                                break;
                            stat.AddedRows += d.RowsCount;
                            masterTable.UpdateSize(d.RowsCount, 0);
                        }
            }
        }
    }

    /// <summary>
    /// Buffer for one duplicate group: one row per duplicated MergeDataRow and one column per
    /// master table column, filled column by column through UpdateValues.
    /// </summary>
    internal class MergeDuplicateRange
    {
        private MergeDuplicateTable owner;
        private object[,] values;
        private List<MergeDataRow> rows;
        private bool updateStatus;

        internal int RowsCount
        {
            get { return rows.Count; }
        }
        internal int MasterID
        {
            get { return masterJoinID; }
        }

        /// <summary>
        /// Copies the buffer into dest from startRow onward and leaves startRow on the row after
        /// the last one copied, so consecutive groups stack. Int32 values become the same CVErr
        /// error value that SetValue uses. A group without rows copies nothing.
        /// </summary>
        internal void CopyValuesTo(object[,] dest, ref int startRow)
        {
            object val = null;
            if (values != null)
            {
                for (int r = 1; r <= values.GetLength(0); r++)
                {
                    for (int c = 1; c <= values.GetLength(1); c++)
                    {
                        val = values[r, c];
                        if (val is Int32)
                            dest[startRow, c] = ExcelHelper.CreateCVErr((int)-2146826273);
                        else
                            dest[startRow, c] = val;
                    }
                    startRow++;
                }
            }
        }

        private int statusColumn = -1;
        private int masterJoinID = -1;

        /// <summary>
        /// Only rows in the Duplicated state are taken, and each is switched to Joined. With
        /// AddStatusColumn, the last buffer column holds the status text.
        /// </summary>
        internal MergeDuplicateRange(MergeDuplicateTable owner, List<MergeDataRow> duplicates, int columsCount)
        {
            this.owner = owner;
            rows = new List<MergeDataRow>();
            duplicates.ForEach(d =>
            {
                if (d.State == DataRowState.Duplicated)
                {
                    d.State = DataRowState.Joined;
                    rows.Add(d);
                }
            });

            if (rows.Count > 0)
            {
                values = (object[,])Array.CreateInstance(typeof(object), new int[] { rows.Count, columsCount }, new int[] { 1, 1 });
                statusColumn = Options.Instance.AddStatusColumn ? values.GetLength(1) : -1;
                masterJoinID = rows[0].JoinID;
            }

            updateStatus = statusColumn >= 0;

        }
        /// <summary>
        /// Fills buffer column masterID with the lookup column's value at each row's ID, so that
        /// column's values must already be loaded. The status text is written on the first call
        /// only, after which updateStatus is turned off.
        /// </summary>
        internal void UpdateValues(MergeTable lookupTable, int masterID, MergeDataColumn lookupColumn)
        {
            object value = null;
            int row = 1;
            rows.ForEach(
                lrow =>
                {
                    value = lookupColumn.Values[lrow.ID, 1];
                    if (value is Int32)
                        values[row, masterID] = ExcelHelper.CreateCVErr((int)-2146826273);
                    else
                        values[row, masterID] = value;
                    if (updateStatus && statusColumn > 0)
                        values[row, statusColumn] = Localization.ui.IsDuplicate;
                    row++;
                }
            );
            updateStatus = false;
        }
        /// <summary>
        /// Writes the whole buffer at once and clears any fill on the new rows.
        /// </summary>
        internal void SetData(Range range)
        {
            range.set_Value(Missing.Value, values);
            ExcelHelper.FillBackground(range, System.Drawing.Color.Empty);
        }
    }
}
