/*
 * Runs the master side of a merge: it adds the new and status columns to the sheet, joins its rows
 * to a lookup table by key, and then writes the matched values back. PrepareData must run before
 * Update, because Update uses origColumnsCount < columns.Count to find the appended columns. Join
 * must run before Update, because Update reads each row's JoinID. Shared state comes from
 * ActionProcess.Instance (the match, update and add column expressions and the Statistic) and from
 * the Options.Instance flags. Update also fills a nested table for new rows and a duplicate table,
 * and each is created only when its option is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class MasterMergeTable : MergeTable
    {
        #region Fields
        /// <summary>
        /// Created in addNewColumns only when AddStatusColumn is set, otherwise null. Join writes a
        /// matching or non-matching text into it, and Update replaces that text for rows in the
        /// Updated state.
        /// </summary>
        private MergeDataColumn statusColumn;
        /// <summary>
        /// Created by Update only when AddNewRowsToTheEnd is set. It receives the match, update and
        /// add columns alongside the master.
        /// </summary>
        private MergeNestedTable nestedTable;
        /// <summary>
        /// Created by Update only when AddDuplicateRows is set. Like the nested table, it gets
        /// every column the master copies.
        /// </summary>
        private MergeDuplicateTable duplicateTable;
        #endregion

        #region Accessors
        internal override string Prefix { get { return "M"; } }
        #endregion

        #region Constructor
        internal MasterMergeTable(SheetInfo sheet) : base(sheet)
        {
            isMaster = true;
        }

        /// <summary>
        /// The child tables are disposed before the base table and then set to null, so a second
        /// Dispose skips them.
        /// </summary>
        internal override void Dispose()
        {
            if (nestedTable != null)
                nestedTable.Dispose();

            nestedTable = null;

            if (duplicateTable != null)
                duplicateTable.Dispose();

            duplicateTable = null;

            base.Dispose();
        }
        #endregion

        #region PrepareData
        /// <summary>
        /// Adds the new columns first, then sets the row total for the statistics. The
        /// ProgressEvent argument is not used.
        /// </summary>
        internal override bool PrepareData(ProgressEvent pe) 
        {
            MergeStatistic statistic = ActionProcess.Instance.Statistic;

            bool result = this.addNewColumns();

            statistic.TotalRows = this.dataRows.Count;

            // When the auto filter shows rows, only the visible data rows count: 51 visible rows
            // with 1 header row give TotalRows 50.
            if (this.autoFilter != null && this.autoFilter.VisibleRows > 0)
                statistic.TotalRows = this.autoFilter.VisibleRows - this.HeaderRowsCount;
            
            return result;
        }
        #endregion

        #region ToggleFilter
        internal override void ToggleFilter(bool expand = false)
        {
            if (this.autoFilter != null)
            {
                // Expanding re-initialises the filter before it expands. Collapsing skips the
                // re-initialisation.
                if (expand)
                {
                    this.autoFilter.InitFilter();
                    this.autoFilter.Expand();
                }
                else
                    this.autoFilter.Collapse();
            }
        }
        #endregion

        #region Join
        /// <summary>
        /// Matches each non-filtered master row to lookup rows with an equal key. It records the
        /// first match in JoinID and marks lookup rows Joined or Duplicated, which
        /// EnumUnchecked-style counting and Update rely on.
        /// </summary>
        internal override void Join(MergeTable linkTable, ProgressEvent pe)
        {
            MergeStatistic statistic = ActionProcess.Instance.Statistic;

            // Progress advances about once per thousand rows, so 2500 rows give an UpdateCount of
            // 2.
            pe.UpdateCount = dataRows.Count / 1000;

            // Only non-filtered rows move the counter. The test count++ > 1000 first passes on the
            // 1001st such row, and then the counter resets to 1.
            int count = 1;
            foreach (MergeDataRow masterRow in dataRows)
            {
                if (pe.Cancel)
                    break;

                if (masterRow.State != DataRowState.Filtered)
                {
                    //Lookup rows
                    bool addDuplicates = Options.Instance.AddDuplicateRows;
                    // found records whether any lookup row matched. next becomes true once the
                    // first match has been taken, so later matches are handled as extras.
                    bool found = false;
                    bool next = false;

                    linkTable.SearchIndex.FindEquals(masterRow.Key,
                                //All rows found inside
                                (MergeDataRow lookupRow) =>
                                {
                                    // With duplicates on, lookup rows already Joined are skipped.
                                    // The first unjoined match becomes the master's JoinID and is
                                    // marked Joined. Each further match is chained through
                                    // AddNext, points its own JoinID back at the master row, and
                                    // is marked Duplicated. Example: master row 5 with key "A" and
                                    // unjoined lookup rows 3 and 7 gives JoinID 3 and row 3
                                    // Joined, while row 7 gets JoinID 5 and the Duplicated state.
                                    if (addDuplicates)
                                    {
                                        if (lookupRow.State != DataRowState.Joined)
                                        {
                                            found = true;
                                            if (!next)
                                            {
                                                statistic.MatchingRows++;
                                                masterRow.JoinID = lookupRow.ID;
                                                lookupRow.State = DataRowState.Joined;
                                            }
                                            else
                                            {
                                                masterRow.AddNext(lookupRow);
                                                lookupRow.JoinID = masterRow.ID;
                                                lookupRow.State = DataRowState.Duplicated;
                                            }
                                            next = true;
                                        }
                                    }
                                    else
                                    {
                                        //The first occurence of a found key goes on normally
                                        found = true;
                                        // With duplicates off, only the first match sets JoinID
                                        // and the matching count. Every matching lookup row is
                                        // marked Joined, even one another master row already
                                        // joined, so several master rows can share one lookup row.
                                        if (!next)
                                        {
                                            statistic.MatchingRows++;
                                            masterRow.JoinID = lookupRow.ID;
                                        }
                                        lookupRow.State = DataRowState.Joined;
                                        next = true;
                                    }
                                    //Return false to continue enumerating
                                    return false;
                                }
                                );
                    // The status is written for every non-filtered row, whether or not it matched.
                    // Update can overwrite it later.
                    if (statusColumn != null)
                        statusColumn.Values[masterRow.ID, 1] =
                            found ? ui.IsMatching : ui.IsNonMathing;

                    //Made a paused calculation in order to keep Excel responsive.
                    if (count++ > 1000)
                    {
                        count = 1;
                        pe.UpdateValue();
                    }
                }
            }
            // A final tick covers the rows left over after the last full block of 1000.
            pe.UpdateValue();

            if (pe.Cancel)
                return;

            // Skipped on cancel. The lookup table counts its rows that were not joined, for the
            // report of unmatched rows.
            unmatchRowsCount = linkTable.GetUncheckedCount();
        }
        #endregion

        #region Update
        /// <summary>
        /// Writes the join results into the sheet in this order: match columns into the nested and
        /// duplicate tables, updated columns, appended columns, statistics and backup, status
        /// column, nested rows, duplicate rows, list object size and number formats. Cancellation
        /// is checked between the stages.
        /// </summary>
        internal override void Update(MergeTable linkTable, ProgressEvent pe, Action actionBackup= null)
        {            
            MergeExpression matchcolumns = ActionProcess.Instance.MatchColumnExpression;
            MergeExpression updatecolumns = ActionProcess.Instance.UpdateColumnExpression;
            MergeExpression addcolumns = ActionProcess.Instance.AddColumnExpression;
            MergeStatistic statistic = ActionProcess.Instance.Statistic;

            // Free sheet rows must hold both extra tables. The check throws before anything is
            // written, for example 10 available rows with 6 nested and 5 duplicate rows.
            int available = this.SheetInfo.AvailableRows;
            int totalProgress = 0;

            if (Options.Instance.AddDuplicateRows)
            {
                duplicateTable = new MergeDuplicateTable(this);
                available -= duplicateTable.RowsCount;
            }
            if (Options.Instance.AddNewRowsToTheEnd)
            {
                nestedTable = new MergeNestedTable(this);
                available -= nestedTable.RowsCount;
            }

            if (available < 0)
                throw new Exception(messages.msgNumberOfRowsExceedsLimit);

            // The step count is one per match, update and add column pair, plus 2 for the nested
            // and duplicate SetData ticks. For example, 3 match, 2 update and 1 add pair with the
            // nested table give 6 + 2 = 8.
            if (nestedTable != null || duplicateTable != null)
                totalProgress += matchcolumns.Count();
            if (addcolumns != null && origColumnsCount < columns.Count)
                totalProgress += addcolumns.Count();
            if (updatecolumns != null)
                totalProgress += updatecolumns.Count();

            pe.UpdateCount = totalProgress + 2;

            //Prepare nested rows
            if (nestedTable != null || duplicateTable != null)
            {
                // Match columns are copied only into the nested and duplicate tables, never into
                // the master, so the rows these tables add also carry the key values.
                matchcolumns.Exec(
                    (int masterID, int lookupID) =>
                    {
                        List<MergeDataColumn> linkColumns = linkTable.Columns;

                        // lookupID is 1-based. An ID past the lookup's columns gives null, the
                        // pair is skipped, and its progress tick is lost.
                        MergeDataColumn linkColumn = lookupID <= linkColumns.Count ? linkColumns[lookupID - 1] : null;
                        if (linkColumn != null)
                        {
                            // Each lookup column's data is loaded just for this pair and released
                            // right after, so only one column is held at a time.
                            linkColumn.InitData(false);

                            if (nestedTable != null)
                                nestedTable.UpdateColumn(linkTable, masterID, linkColumn, true);

                            if (duplicateTable != null)
                                duplicateTable.UpdateColumn(linkTable, masterID, linkColumn);

                            pe.UpdateValue();
                            linkColumn.ReleaseData();
                        }

                        // Returning true stops Exec, so a cancel takes effect between columns.
                        return pe.Cancel ? true : false;
                    }
                );
            }

            if (pe.Cancel)
                return;

            //Merge updated columns
            if (updatecolumns != null)
            {
                updatecolumns.Exec(
                    (int masterID, int lookupID) =>
                    {
                        // The nested and duplicate tables are fed inside the callback, while
                        // updateColumn still has the lookup data loaded. The progress tick runs
                        // only when both columns were found.
                        updateColumn(linkTable, masterID, lookupID, false,
                            (MergeDataColumn linkColumn) =>
                            {
                                if (nestedTable != null)
                                    nestedTable.UpdateColumn(linkTable, masterID, linkColumn, true);

                                if (duplicateTable != null)
                                    duplicateTable.UpdateColumn(linkTable, masterID, linkColumn);

                                pe.UpdateValue();
                            });

                        return pe.Cancel ? true : false;
                    }
                );

                if (pe.Cancel)
                    return;
            }

            //Copy new columns
            if (addcolumns != null && origColumnsCount < columns.Count)
            {
                // addNewColumns appended the new columns after the original ones, so the first one
                // is at 1-based position origColumnsCount + 1. With 5 original columns, the pairs
                // fill columns 6, 7 and so on. masterID from the expression is ignored here, and
                // isNew true keeps rows from being marked Updated.
                int colID = origColumnsCount + 1;

                addcolumns.Exec(
                    (int masterID, int lookupID) =>
                    {
                        updateColumn(linkTable, colID, lookupID, true,
                            (MergeDataColumn linkColumn) =>
                            {
                                if (nestedTable != null)
                                    nestedTable.UpdateColumn(linkTable, colID, linkColumn, true);

                                if (duplicateTable != null)
                                    duplicateTable.UpdateColumn(linkTable, colID, linkColumn);
                            });
                        colID++;

                        pe.UpdateValue();

                        return pe.Cancel ? true : false;
                    }
                );
            }

            if (pe.Cancel)
                return;

            // The updated-column count is reported only when DataChanged is set.
            if (updatecolumns != null && DataChanged)
                statistic.UpdatedColumns = updatecolumns.Count();

            // The backup callback runs after the column data is written, but before the status
            // column, nested rows and duplicate rows are written.
            if (actionBackup != null && DataChanged)
                actionBackup();

            //Update Statuses
            if (statusColumn != null)
            {
                //Update status
                foreach (MergeDataRow dataRow in dataRows)
                        if (dataRow.State == DataRowState.Updated)
                            statusColumn.SetValue(dataRow.ID, 1, ui.IsUpdated);
                    
                statusColumn.SetData(false, null,
                    (Excel.Range range) =>
                    {
                        if (HasHeader)
                        {
                            // HeaderRowsCount is used as the row within the range, so the status
                            // heading goes on the last header row.
                            ExcelHelper.GetCell(range, HeaderRowsCount,
                                (Excel.Range cell) => { cell.set_Value(Type.Missing, ui.MTWStatusColumn); });
                        }
                        range.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                    }
                );
            }

            // Nested and duplicate rows each get one of the two extra progress steps, even when
            // their table is null, so the count set above still adds up.
            pe.UpdateText(ui.prAddNewRows);
            if (nestedTable != null)
                nestedTable.SetData();

            pe.UpdateValue();

            if (pe.Cancel)
                return;

            pe.UpdateText(ui.prAddgDuplicates);
            if (duplicateTable != null)
                duplicateTable.SetData();

            pe.UpdateValue();

            updateListObject();

            // Formats run last, under a child progress event with its own count.
            updateFormats(linkTable, pe.GetChild());
        }

        /// <summary>
        /// Copies the NumberFormat of each lookup column's data onto its appended master column,
        /// walking colID the same way Update does. Only formats move here, since the values were
        /// written in Update.
        /// </summary>
        private void updateFormats(MergeTable linkTable, ProgressEvent pe)
        {
            MergeExpression addcolumns = ActionProcess.Instance.AddColumnExpression;

            if (addcolumns != null && origColumnsCount < columns.Count)
            {
                int colID = origColumnsCount + 1;
                pe.UpdateCount = addcolumns.Count();
                pe.UpdateText(ui.prCopyFormats);

                addcolumns.Exec(
                    (int masterID, int lookupID) =>
                    {
                        // Both positions are 1-based, and a pair is skipped if either column is
                        // missing. The progress tick still advances.
                        MergeDataColumn masterColumn = colID <= columns.Count ? columns[colID - 1] : null;
                        List<MergeDataColumn> lookupColumns = linkTable.Columns;
                        MergeDataColumn lookupColumn = lookupID <= lookupColumns.Count ? lookupColumns[lookupID - 1] : null;
                        if (masterColumn != null && lookupColumn != null)
                        {
                            lookupColumn.GetDataRange(
                                (Excel.Range dataFrom) =>
                                {
                                    object numberFormat = dataFrom.NumberFormat;

                                    {
                                        masterColumn.GetDataRange(
                                            (Excel.Range dataTo) =>
                                            {
                                                // Header rows are left out of the target, so
                                                // resultRowsCount 101 with 1 header row formats 100
                                                // rows. Type.Missing keeps the column count of
                                                // dataTo.
                                                int headerOffset = HasHeader ? HeaderRowsCount : 0;

                                                {
                                                    //make ranges to the same size
                                                    Excel.Range masterCellTo = dataTo.Resize[resultRowsCount - headerOffset, Type.Missing];

                                                    if (masterCellTo != null)
                                                    {
                                                        masterCellTo.NumberFormat = numberFormat;
                                                        // The resized range is a new COM object made here,
                                                        // so it is released at once.
                                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(masterCellTo);
                                                    }
                                                }
                                            },
                                            false);
                                    }
                                }
                            , true);
                        }
                        pe.UpdateValue();

                        colID++;

                        return false;
                    }
                );
            }
        }

        /// <summary>
        /// Resizes the Excel table so that it starts at the selection's top-left cell and covers
        /// resultRowsCount by resultColumnsCount, including the added rows and columns.
        /// </summary>
        private void updateListObject()
        {
            if (ListObject == null)
                return;

            Excel.Range table = Selection.Resize[resultRowsCount, resultColumnsCount];
            if (table != null)
            {
                ListObject.Resize(table);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(table);
            }
         }

        /// <summary>
        /// Copies one lookup column into one master column for every row that has a JoinID of 0 or
        /// more, reading the lookup value at row JoinID and writing it at row ID. After the merge
        /// it runs nextAction with the still-loaded lookup column and writes the master column back
        /// to the sheet.
        /// </summary>
        private void updateColumn(MergeTable lookup, int masterID, int lookupID, bool isNew, Action<MergeDataColumn> nextAction)
        {
            bool onlyEmpty = Options.Instance.UpdateOnlyEmptyCells;
            bool updateData = Options.Instance.UpdateIfLookupContainsData;

            MergeDataColumn masterColumn = masterID <= columns.Count ? columns[masterID - 1] : null;
            List<MergeDataColumn> lookupColumns = lookup.Columns;
            MergeDataColumn lookupColumn = lookupID <= lookupColumns.Count ? lookupColumns[lookupID - 1] : null;
            if (masterColumn != null && lookupColumn != null)
            {
                masterColumn.InitData(Options.Instance.SetColorOfUpdatedCells);

                lookupColumn.InitData(false);

                //do renewal
                foreach (MergeDataRow row in dataRows)
                    if (row.JoinID >= 0)
                    {
                        object masterVal = lookupColumn.Values[row.JoinID, 1];
                        
                        bool update = true;
                        // With UpdateOnlyEmptyCells, a cell is written only if it is null or
                        // converts to an empty string, so a master cell holding "x" is kept.
                        if (onlyEmpty)
                            update = (masterColumn.Values[row.ID, 1] == null || Convert.ToString(masterColumn.Values[row.ID, 1]).Length == 0);

                        // With UpdateIfLookupContainsData, an empty or null lookup value never
                        // overwrites the master. The single & gives the same result as && here.
                        if(update & updateData)
                            update = masterVal != null && Convert.ToString(masterVal).Length > 0;

                        // A row becomes Updated only when SetValue returns true and the column is
                        // not newly added. This keeps appended columns from marking every matched
                        // row.
                        if (update && masterColumn.SetValue(row.ID, 1, masterVal) && isNew == false)
                            row.State = DataRowState.Updated;
                    }

                //Invoke action after data was merged
                if (nextAction != null)
                    nextAction(lookupColumn);

                // The column is written with the lookup column's number format and, if set, the
                // colour option for updated cells.
                masterColumn.SetData(Options.Instance.SetColorOfUpdatedCells, lookupColumn.NumberFormat, null);

                masterColumn.ReleaseData(); lookupColumn.ReleaseData();
            }
        }
        #endregion

        #region EnumColumn
        /// <summary>
        /// Unlike the lookup table, this picks columns by the 1-based masterID of each pair and
        /// skips IDs beyond the column count.
        /// </summary>
        internal override void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        {
            if (exp != null)
            {
                exp.Exec(
                    (int masterID, int lookupID) =>
                    {
                        if (masterID <= columns.Count)
                        {
                            MergeDataColumn column = columns[masterID - 1];
                            action(column);
                        }
                        return false;
                    }
                );
            }
        }

        #endregion

        #region ToString
        public override string ToString()
        {
            return "Master Table";
        }
        #endregion

        #region private methods
        /// <summary>
        /// Appends one column per add pair, named after the lookup column's EditName or else its
        /// Text, then the optional status column, which has an empty name and ID 0. It then inserts
        /// that many sheet columns after the selection and binds them in order. It returns false
        /// when the insert reports an error.
        /// </summary>
        private bool addNewColumns()
        {
            bool result = true;
            MergeStatistic statistic = ActionProcess.Instance.Statistic;

            // Set formats for each new adding column /
            MergeExpression addcolumns = ActionProcess.Instance.AddColumnExpression;

            int addCount = 0;
            if (addcolumns != null)
            {
                addcolumns.Exec2(
                    (MergeDataColumn master, MergeDataColumn lookup) =>
                    {
                        // Create new column in the Master table /
                        string mtwName = lookup.EditName == null ? lookup.Text : lookup.EditName;
                        this.columns.Add(new MergeDataColumn(this, this.RowsCount, mtwName, lookup.ID));
                        addCount++;

                        return false;
                    }
                );
            }
            if (Options.Instance.AddStatusColumn)
            {
                    //create status column and add it at the left
                    if (this.SheetInfo.AvailableColumns - 1 <= 0)
                        throw new Exception(messages.msgNumberOfColumnsExceedsLimit);

                    this.statusColumn = new MergeDataColumn(this, this.RowsCount, String.Empty, 0);
                    this.columns.Add(this.statusColumn);
                    addCount++;
            }

            // All columns added here, the status column included, must fit. With 3 free columns, 2
            // add pairs plus status fit exactly, and a third pair would throw.
            if (this.SheetInfo.AvailableColumns - addCount < 0)
                throw new Exception(messages.msgNumberOfColumnsExceedsLimit);

            if (addCount > 0)
            {
                //Insert and check if the columns are copied to the right sides
                DataChanged = true;
                // Insertion errors are shown to the user and turn the result to false rather than
                // throw.
                Excel.Range dummy = ExcelHelper.InsertColumnsAfter(Selection, addCount,
                    (Exception ex) =>
                    {
                        Messages.ShowInformation(AddinImages.merge_tables_all_16_64, 
                            ex.Message, 
                            strings.ProductNameShort);
                        result = false;
                    }
                );

                if (dummy != null)
                {
                    // Inserted sheet columns are bound in order to the list entries from index
                    // origColumnsCount, which is the first appended column, and binding stops when
                    // the list runs out.
                    int colID = origColumnsCount;
                    ExcelHelper.EnumColumns(dummy,
                        (Excel.Range column, int id) =>
                        {
                            if (colID < columns.Count)
                                columns[colID++].SetColumn(column);
                            return false;
                        }
                        );

                    // AddedColumns counts the status column too, and UpdateSize widens the table
                    // by the same number of columns.
                    statistic.AddedColumns = addCount;

                    UpdateSize(0, addCount);

                    System.Runtime.InteropServices.Marshal.ReleaseComObject(dummy);
                }
            }

            return result;
        }
        #endregion
    }
}
