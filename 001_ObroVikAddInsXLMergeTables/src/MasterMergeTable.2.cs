/*
 * Drives the master side of a merge. PrepareData appends the columns that the add expression asks
 * for, plus an optional status column, to the sheet. Join marks each unfiltered master row with
 * the lookup row it matches, and Update copies lookup values into the matched rows. Update also
 * builds helper tables for unmatched lookup rows and duplicate matches, writes status text,
 * resizes the list object and copies number formats. Join has to run before Update, because
 * UpdateColumn copies only into rows whose JoinID is non-negative, and Join is what assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObroVik.AddIns.Common;
using DevExpress.XtraEditors;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables
{
    class MasterMergeTable : MergeTable
    {
        #region Public.Interface

        /// <summary>
        /// The header flag is kept in the shared Options instance as well as in the base table.
        /// </summary>
        internal override bool HasHeader
        {
            get { return Options.Instance.MasterTableHasHeader; }
            set
            {
                Options.Instance.MasterTableHasHeader = value;
                base.HasHeader = value;
            }
        }

        internal override string Prefix
        {
            get { return "M"; }
        }
        internal MasterMergeTable(SheetInfo sheet) : base(sheet)
        {
            isMaster = true;
        }

        /// <summary>
        /// The helper tables are released before the base table, and their fields are cleared so
        /// that a second call skips them.
        /// </summary>
        internal override void Dispose()
        {
            if (nestedTable != null)
            {
                nestedTable.Dispose();
            }
            nestedTable = null;
            if (duplicateTable != null)
            {
                duplicateTable.Dispose();
            }
            duplicateTable = null;

            base.Dispose();
        }

        /// <summary>
        /// Columns are added first, so the column-limit exception fires before any statistic
        /// changes. Without an autofilter, TotalRows is the loaded row count; with one, it is the
        /// visible rows minus the header rows, so 101 visible rows with a 1-row header give 100.
        /// </summary>
        internal override bool PrepareData(ProgressEvent pe)
        {
            MergeStatistic statistic = ActionProcess.Instance.Statistic;
            bool result = AddNewColumns();
            statistic.TotalRows = dataRows.Count;
            if (autoFilter != null)
            {
                statistic.TotalRows = autoFilter.VisibleRows - HeaderRowsCount;
            }
            return result;
        }

        /// <summary>
        /// Expanding re-initialises the filter and then expands it; otherwise the filter is
        /// collapsed.
        /// </summary>
        internal override void ToggleFilter(bool expand = false)
        {
            if (autoFilter != null)
            {
                if (expand)
                {
                    autoFilter.InitFilter();
                    autoFilter.Expand();
                }
                else
                {
                    autoFilter.Collapse();
                }
            }
        }

        internal override void Join(MergeTable linkTable, ProgressEvent pe)
        {
            MergeStatistic statistic = ActionProcess.Instance.Statistic;

            // Progress ticks about once per thousand processed rows. For example, 5000 rows give
            // an UpdateCount of 5, and numOps calls UpdateValue each time it passes 1000; filtered
            // rows are not counted.
            pe.UpdateCount = dataRows.Count / 1000;
            int numOps = 1;
            foreach (MergeDataRow masterRow in dataRows)
            {
                if (pe.Cancel) { break; }

                if (masterRow.State != DataRowState.Filtered)
                {
                    bool addDuplicates = Options.Instance.AddDuplicateRows;
                    bool found = false, next = false;

                    // Every lookup row with an equal key is passed in, and next stays false only
                    // for the first one accepted. The first accepted row becomes the master row's
                    // join target and counts as one match. When duplicates are kept, later rows
                    // are chained to the master row with AddNext, point back through JoinID and
                    // are marked Duplicated.
                    linkTable.SearchIndex.FindEquals(masterRow.Key, lookupRow =>
                    {
                        if (addDuplicates)
                        {
                            // A lookup row already joined to an earlier master row is skipped.
                            // One only chained as a duplicate can still be joined to a later
                            // master row; MergeDuplicateRange then inserts no row twice.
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
                            // Without duplicate rows, every lookup row with the key is marked
                            // Joined, even one already joined to an earlier master row, but only
                            // the first one sets the master row's JoinID.
                            found = true;
                            if (!next)
                            {
                                statistic.MatchingRows++;
                                masterRow.JoinID = lookupRow.ID;
                            }
                            lookupRow.State = DataRowState.Joined;
                            next = true;
                        }
                        return false;
                    });

                    // The status cell gets the matching or non-matching text; Update later
                    // overwrites it for rows whose values changed.
                    if (statusColumn != null)
                    {
                        statusColumn.Values[masterRow.ID, 1] = found ? ObroVik.AddIns.XLMergeTables.Localization.ui.IsMatching : ObroVik.AddIns.XLMergeTables.Localization.ui.IsNonMathing;
                    }

                    if (numOps++ > 1000)
                    {
                        numOps = 1;
                        pe.UpdateValue();
                    }
                }
            }
            pe.UpdateValue();
            if (pe.Cancel) { return; }

            // The unchecked count of the lookup table is stored only after a full pass, because a
            // cancelled join returns before this point.
            unmatchRowsCount = linkTable.GetUncheckedCount();
        }

        internal override void Update(MergeTable linkTable, ProgressEvent pe, Action actionBackup = null)
        {
            MergeExpression expMatch = ActionProcess.Instance.MatchColumnExpression,
                exUpdate = ActionProcess.Instance.UpdateColumnExpression,
                exAdd = ActionProcess.Instance.AddColumnExpression;
            MergeStatistic statistic = ActionProcess.Instance.Statistic;

            // Capacity check: with AvailableRows at 100, 30 duplicate rows and 80 new rows,
            // resultRows is -10, so Update throws before copying any value.
            int resultRows = this.SheetInfo.AvailableRows;
            int numSteps = 0;
            if (Options.Instance.AddDuplicateRows)
            {
                duplicateTable = new MergeDuplicateTable(this);
                resultRows -= duplicateTable.RowsCount;
            }
            if (Options.Instance.AddNewRowsToTheEnd)
            {
                nestedTable = new MergeNestedTable(this);
                resultRows -= nestedTable.RowsCount;
            }
            if (resultRows < 0)
            {
                throw new Exception(ObroVik.AddIns.XLMergeTables.Localization.messages.msgNumberOfRowsExceedsLimit);
            }
            // Example: with a helper table, 1 match pair, 3 add pairs and 2 update pairs give 6
            // steps. Adding 2 for the nested and duplicate SetData steps makes UpdateCount 8. Add
            // pairs count only when new columns exist.
            if (nestedTable != null || duplicateTable != null)
            {
                numSteps += expMatch.Count();
            }
            if (exAdd != null && origColumnsCount < columns.Count)
            {
                numSteps += exAdd.Count();
            }
            if (exUpdate != null)
            {
                numSteps += exUpdate.Count();
            }
            pe.UpdateCount = numSteps + 2;

            // Match columns are never copied into existing master rows, but new and duplicate rows
            // still need their key values. This pass therefore writes each lookup key column into
            // the helper tables at its master column position.
            if (nestedTable != null || duplicateTable != null)
            {
                expMatch.Exec((masterID, lookupID) =>
                {
                    List<MergeDataColumn> lookupCols = linkTable.Columns;
                    MergeDataColumn linkColumn = lookupID <= lookupCols.Count ? lookupCols[lookupID - 1] : null;
                    if (linkColumn != null)
                    {
                        // The lookup column's data is loaded for this pass and released after both
                        // helpers have read it.
                        linkColumn.InitData(false);
                        if (nestedTable != null)
                        {
                            nestedTable.UpdateColumn(linkTable, masterID, linkColumn, true);
                        }
                        if (duplicateTable != null)
                        {
                            duplicateTable.UpdateColumn(linkTable, masterID, linkColumn);
                        }
                        pe.UpdateValue();

                        linkColumn.ReleaseData();
                    }
                    return pe.Cancel;
                });
            }
            if (pe.Cancel) { return; }

            if (exUpdate != null)
            {
                // Each update pair overwrites matched master cells in place. The helpers receive
                // the same lookup column inside the callback, while its data is still loaded.
                exUpdate.Exec((masterID, lookupID) =>
                {
                    UpdateColumn(linkTable, masterID, lookupID, false, (linkColumn) =>
                    {
                        if (nestedTable != null)
                        {
                            nestedTable.UpdateColumn(linkTable, masterID, linkColumn, true);
                        }
                        if (duplicateTable != null)
                        {
                            duplicateTable.UpdateColumn(linkTable, masterID, linkColumn);
                        }
                        pe.UpdateValue();
                    });
                    return pe.Cancel;
                });
                if (pe.Cancel) { return; }
            }

            if (exAdd != null && origColumnsCount < columns.Count)
            {
                // Added columns start right after the original ones, so the n-th add pair fills
                // column origColumnsCount + n. This relies on Exec yielding pairs in the same
                // order Exec2 used when AddNewColumns appended them.
                int colID = origColumnsCount + 1;
                exAdd.Exec((masterID, lookupID) =>
                {
                    // isNew is true here, so filling an added column never marks rows as Updated.
                    UpdateColumn(linkTable, colID, lookupID, true, (linkColumn) =>
                    {
                        if (nestedTable != null)
                        {
                            nestedTable.UpdateColumn(linkTable, colID, linkColumn, true);
                        }
                        if (duplicateTable != null)
                        {
                            duplicateTable.UpdateColumn(linkTable, colID, linkColumn);
                        }
                    });
                    colID++;
                    pe.UpdateValue();
                    return pe.Cancel;
                });
            }
            if (pe.Cancel) { return; }
            // The updated-column count and the backup action both depend on DataChanged. The
            // backup runs after all column data is written, and before the status text and new
            // rows are added.
            if (exUpdate != null && DataChanged)
            {
                statistic.UpdatedColumns = exUpdate.Count();
            }

            if (actionBackup != null && DataChanged)
            {
                actionBackup();
            }

            // Rows marked Updated get the updated text over the match text that Join wrote. The
            // SetData callback puts the status label in the header cell when there is a header,
            // and centres the column.
            if (statusColumn != null)
            {
                foreach (MergeDataRow masterRow in dataRows)
                {
                    if (masterRow.State == DataRowState.Updated)
                    {
                        statusColumn.SetValue(masterRow.ID, 1, ObroVik.AddIns.XLMergeTables.Localization.ui.IsUpdated);
                    }
                }
                statusColumn.SetData(false, null, (range) =>
                {
                    if (this.HasHeader)
                    {
                        ExcelHelper.GetCell(range, this.HeaderRowsCount, cell =>
                        {
                            cell.set_Value(Type.Missing, ObroVik.AddIns.XLMergeTables.Localization.ui.MTWStatusColumn);
                        });
                    }
                    range.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                });
            }
            // Each helper step advances progress even when that helper is absent, so the two extra
            // steps counted in UpdateCount are always consumed.
            pe.UpdateText(ObroVik.AddIns.XLMergeTables.Localization.ui.prAddNewRows);
            if (nestedTable != null)
            {
                nestedTable.SetData();
            }
            pe.UpdateValue();
            if (pe.Cancel) { return; }

            pe.UpdateText(ObroVik.AddIns.XLMergeTables.Localization.ui.prAddgDuplicates);
            if (duplicateTable != null)
            {
                duplicateTable.SetData();
            }
            pe.UpdateValue();

            // The list object and the formats are handled last, once the sheet has its final rows
            // and columns; format copying reports to a child progress.
            UpdateListObject();

            UpdateFormats(linkTable, pe.GetChild());
        }

        /// <summary>
        /// Copies each lookup column's number format onto its added master column, pairing columns
        /// as the add pass in Update does. The master range covers the result rows minus the header
        /// rows, so 120 result rows with a 1-row header give 119 rows.
        /// </summary>
        private void UpdateFormats(MergeTable linkTable, ProgressEvent pe)
        {
            MergeExpression exAdd = ActionProcess.Instance.AddColumnExpression;
            if (exAdd != null && origColumnsCount < columns.Count)
            {
                pe.UpdateCount = exAdd.Count();
                pe.UpdateText(ObroVik.AddIns.XLMergeTables.Localization.ui.prCopyFormats);
                int colID = origColumnsCount + 1;
                exAdd.Exec((masterID, lookupID) =>
                {
                    MergeDataColumn masterColumn = colID <= this.columns.Count ? this.columns[colID - 1] : null;
                    List<MergeDataColumn> lookupCols = linkTable.Columns;
                    MergeDataColumn lookupColumn = lookupID <= lookupCols.Count ? lookupCols[lookupID - 1] : null;
                    if (masterColumn != null && lookupColumn != null)
                    {
                        lookupColumn.GetDataRange(dataFrom =>
                        {
                            var numberFormat = dataFrom.NumberFormat;
                            masterColumn.GetDataRange(dataTo =>
                            {
                                int rowsCount = this.HasHeader ? HeaderRowsCount : 0;
                                Excel.Range resultRange = dataTo.get_Resize(resultRowsCount - rowsCount, Type.Missing);
                                if (resultRange != null)
                                {
                                    resultRange.NumberFormat = numberFormat;
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(resultRange);
                                }
                            }, false);
                        }, true);
                    }
                    
                    pe.UpdateValue();
                    colID++;
                    return false;
                });    
            }
        }
        /// <summary>
        /// The list object is resized to the selection extended to the result row and column
        /// counts, so it also covers the appended rows and columns.
        /// </summary>
        private void UpdateListObject()
        {
            if (this.listObject != null)
            {
                Excel.Range resultRange = this.Selection.Resize[resultRowsCount, resultColumnsCount];
                if (resultRange != null)
                {
                    listObject.Resize(resultRange);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(resultRange);
                }
            }
        }
        /// <summary>
        /// Copies one lookup column into one master column for each row with a non-negative JoinID,
        /// reading the lookup value at that JoinID. Ids are 1-based, and a pair whose id is past
        /// either table's column count does nothing, not even nextAction.
        /// </summary>
        private void UpdateColumn(MergeTable lookup, int masterID, int lookupID, bool isNew, Action<MergeDataColumn> nextAction)
        {
            bool onlyEmptyCell = Options.Instance.UpdateOnlyEmptyCells;
            bool ifLookupHasData = Options.Instance.UpdateIfLookupContainsData;

            MergeDataColumn masterColumn = masterID <= columns.Count ? columns[masterID - 1] : null;
            List<MergeDataColumn> lookupCols = lookup.Columns;
            MergeDataColumn lookupColumn = lookupID <= lookupCols.Count ? lookupCols[lookupID - 1] : null;

            if (masterColumn != null && lookupColumn != null)
            {         
                masterColumn.InitData(Options.Instance.SetColorOfUpdatedCells);
                lookupColumn.InitData(false);
                foreach (MergeDataRow masterRow in dataRows)
                {
                    if (masterRow.JoinID >= 0)
                    {
                        object newValue = lookupColumn.Values[masterRow.JoinID, 1];
                        bool setValue = true;
                        // Example with both options on: a master cell holding "x" is kept, and an
                        // empty master cell is filled only when the lookup value is non-null.
                        if (onlyEmptyCell)
                        {
                            setValue = (masterColumn.Values[masterRow.ID, 1] == null) ? true : false;
                        }
                        if (setValue && ifLookupHasData)
                        {
                            setValue = (newValue != null) ? true : false;
                        }
                        // A row is marked Updated only when SetValue reports a write and the
                        // column is an original one.
                        if (setValue && masterColumn.SetValue(masterRow.ID, 1, newValue))
                        {
                            if (!isNew)
                            {
                                masterRow.State = DataRowState.Updated;
                            }
                        }
                    }
                }
                // nextAction runs while both columns are still loaded, before the master column is
                // written back and both are released.
                if (nextAction != null)
                {
                    nextAction(lookupColumn);
                }
                masterColumn.SetData(Options.Instance.SetColorOfUpdatedCells, lookupColumn.NumberFormat);
                masterColumn.ReleaseData();
                lookupColumn.ReleaseData();
            }
        }

        /// <summary>
        /// Master columns are chosen by the first, 1-based id of each pair; ids past the column
        /// count are skipped.
        /// </summary>
        internal override void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        {
            if (exp != null)
            {
                exp.Exec((masterID, lookupID) =>
                {
                    if (masterID <= columns.Count)
                    {
                        MergeDataColumn column = columns[masterID - 1];
                        action(column);
                    }
                    return false;
                });
            }
        }
        #endregion
        public override string ToString()
        {
            return "Master Table";
        }

        #region private
        /// <summary>
        /// Stays null unless AddStatusColumn is set; Join and Update write status text only when it
        /// exists.
        /// </summary>
        private MergeDataColumn statusColumn = null;
        private MergeNestedTable nestedTable = null;
        private MergeDuplicateTable duplicateTable = null;
        /// <summary>
        /// Appends a column for each add pair, named by its edit name or else its text, then the
        /// status column last, and inserts that many sheet columns after the selection. The limit
        /// check throws before the sheet changes, while an insert error is shown and makes the
        /// result false.
        /// </summary>
        private bool AddNewColumns()
        {
            bool result = true;
            MergeStatistic statistic = ActionProcess.Instance.Statistic;
            MergeExpression exAdd = ActionProcess.Instance.AddColumnExpression;

            int addCount = 0;
            if (exAdd != null)
            {
                exAdd.Exec2((master, lookup) =>
                {
                    string colName = lookup.EditName == null ? lookup.Text : lookup.EditName;
                    columns.Add(new MergeDataColumn(this, RowsCount, colName, lookup.ID));
                    addCount++;
                    return false;
                });
            }
            if (Options.Instance.AddStatusColumn)
            {
                statusColumn = new MergeDataColumn(this, RowsCount, string.Empty, 0);
                columns.Add(statusColumn);
                addCount++;
            }
            if (this.SheetInfo.AvailableColumns - addCount < 0)
            {
                throw new Exception(ObroVik.AddIns.XLMergeTables.Localization.messages.msgNumberOfColumnsExceedsLimit);
            }
            if (addCount > 0)
            {
                DataChanged = true;
                var range = ExcelHelper.InsertColumnsAfter(Selection, addCount, (error) =>
                {
                    Messages.ShowInformation(error.Message, ObroVik.AddIns.XLMergeTables.Localization.strings.ProductNameShort);
                    result = false;
                });
                if (range != null)
                {
                    // The inserted sheet columns bind in order to the new entries, starting at
                    // index origColumnsCount, which is the first appended column.
                    int colID = origColumnsCount;
                    ExcelHelper.EnumColumns(range, (column, id) =>
                    {
                        if (colID < columns.Count)
                        {
                            columns[colID++].SetColumn(column);
                        }
                        return false;
                    });
                    statistic.AddedColumns = addCount;
                    // Statistics and table size grow only when the insert returned a range.
                    UpdateSize(0, addCount);

                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                }
            }
            return result;
        }
        private void SetStatusAction(Excel.Range range)
        {
            if (this.HasHeader)
            {
                ExcelHelper.GetCell(range, this.HeaderRowsCount, cell =>
                {
                    cell.set_Value(Type.Missing, ObroVik.AddIns.XLMergeTables.Localization.ui.MTWStatusColumn);
                });
            }
            range.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
        }
        #endregion
    }
}
