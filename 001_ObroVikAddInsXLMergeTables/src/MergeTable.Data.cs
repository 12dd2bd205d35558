/*
 * Wraps one worksheet range that takes part in a merge: its selection, list object, header rows,
 * columns, per-row match keys and search index. Assigning Selection resets the cached columns,
 * filters and header state, then works out the sheet info, address, first column and header rows
 * again. GetData reads the columns chosen by the match expression, builds one MergeDataRow per
 * data row with filtered rows marked, releases the column data and asks CreateIndex for the index.
 * EnumColumn, CreateIndex, Join, Update and PrepareData do nothing here, so derived tables supply
 * that behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XLMergeTables;

namespace ObroVik.AddIns.XLMergeTables
{
    internal partial class MergeTable
    {
        /// <summary>
        /// Read-and-clear flag. It starts true, so the first read of TableChanged reports a change.
        /// </summary>
        bool tableChanged = true;

        protected Microsoft.Office.Interop.Excel.ListObject listObject;
        protected List<MergeDataRow> dataRows;
        protected List<MergeDataColumn> columns;

        protected ObroVik.AddIns.Common.FastSearch<MergeDataRow> searchIndex;

        /// <summary>
        /// Overwritten from Options in GetData. When it is false, GetKey lowercases every key.
        /// </summary>
        bool caseSensitiveMatch = true;

        string addressLocal = string.Empty;

        /// <summary>
        /// Worksheet column index of the selection's first column, taken on each selection change.
        /// </summary>
        protected int firstColumnId;
        /// <summary>
        /// Size of the result, seeded from the selection in GetData and grown by UpdateSize.
        /// </summary>
        protected int resultRowsCount;
        protected int resultColumnsCount;

        /// <summary>
        /// Column count recorded when the columns were built, before anything adds to the list.
        /// </summary>
        protected int origColumnsCount;
        protected int headerRowsCount;

        protected bool isMaster;

        private SheetInfo sheetInfo;
        
        protected int unmatchRowsCount;

        protected ActiveFilters autoFilter;

        /// <summary>
        /// Holds the header rows plus one data row only while the columns are being built; it is
        /// null otherwise.
        /// </summary>
        private object[,] headerData;

        /// <summary>
        /// True when a header row was found just above the selection and the selection was grown
        /// upward to include it.
        /// </summary>
        protected bool headerAbove = false;

        /// <summary>
        /// Data row count, taken from the first loaded column that reports a positive count.
        /// </summary>
        private int rowsCount;

        internal bool DataChanged;

        internal ObroVik.AddIns.Common.FastSearch<MergeDataRow> SearchIndex
        {
            get { return searchIndex; }
        }

        internal string AddressLocal
        {
            get { return addressLocal; }
        }

        internal virtual bool HasHeader
        {
            // The base getter always reports a header; overrides may decide differently.
            get
            {
                return true;
            }
            // Setting true reads the selection's list header row count and raises it to at least
            // 1; setting false sets it to 0.
            set
            {
                if (value)
                {
                    if (selection != null)
                        headerRowsCount = Selection.ListHeaderRows;
                    if (headerRowsCount <= 0)
                        headerRowsCount = 1;
                }
                else
                    headerRowsCount = 0;
            }
        }

        internal bool HasListObject
        {
            get { return listObject != null; }
        }

        internal int HeaderRowsCount
        {
            get { return headerRowsCount; }
        }

        internal object[,] HeaderData
        {
            get { return headerData; }
        }

        internal int RowsCount
        {
            get { return rowsCount; }
        }

        internal int FirstColumnID
        {
            get { return firstColumnId; }
        }

        internal virtual string Prefix
        {
            get { return string.Empty; }
        }

        internal int UnmathRowsCount
        {
            get { return unmatchRowsCount; }
        }

        internal int OrigColumnCount
        {
            get { return origColumnsCount; }
        }

        internal SheetInfo SheetInfo
        {
            get { return sheetInfo; }
        }

        internal Microsoft.Office.Interop.Excel.Range Selection
        {
            get
            {
                // A range is picked automatically on first use and stored through the setter, so
                // the selection-change handling runs.
                if (selection == null)
                    Selection = ObroVik.AddIns.Common.XL.ExcelAutoSelect.GetTableRange(ActionProcess.Instance.ExcelApp);
                return selection;
            }

          set
          {
            // Assigning the same reference does nothing. Otherwise the old COM range is released
            // before the new one is stored and the cached state is rebuilt.
            if (selection != value)
            {
              if (selection != null)
                Marshal.ReleaseComObject(selection);
              selection = value;
              DoSelectionChanged();
            }
          }
        }

        internal Microsoft.Office.Interop.Excel.ListObject ListObject
        {
            get { return listObject; }
            private set
            {
                if (listObject != value)
                {
                    if (listObject != null)
                        Marshal.ReleaseComObject(listObject);
                    listObject = value;
                }
            }
        }

        internal bool TableChanged
        {
          // Returns true once after each selection change and false after that, until the next
          // change.
          get
          {
            var result = tableChanged;
            tableChanged = false;
            return result;
          }
        }

        internal List<MergeDataColumn> Columns
        {
            get
            {
                // Built lazily. DoSelectionChanged clears the list, so the next read rebuilds it
                // from the new selection.
                if (columns == null)
                    InitColumns();
                return columns;
            }
        }

        internal List<MergeDataRow> Rows
        {
            get
            {
                return dataRows;
            }
        }

        internal ActiveFilters AutoFilter
        {
            get { return autoFilter; }
        }

        internal bool IsMaster
        {
            get { return isMaster; }
        }

        internal MergeTable(SheetInfo sheet)
        {
            sheetInfo = sheet;
            isMaster = false;
        }

        /// <summary>
        /// The columns are released first, since clearing the selection drops their list. Releasing
        /// through the setters frees the COM references to the list object and the range.
        /// </summary>
        internal virtual void Dispose()
        {
            if (columns != null)
                foreach (MergeDataColumn column in columns)
                    column.Dispose();
            ListObject = null;
            Selection = null;
        }

        internal void Activate()
        {
            // When the header sits above the user's range, the range is shrunk by one row from the
            // top before activation, so the added header row is not activated.
            if (headerAbove)
            {
                ExcelHelper.ReduceTop(Selection, 1, range =>
                  {
                      ExcelHelper.ActivateRange(range);
                      return true;
                  });
            }
            else
              ExcelHelper.ActivateRange(Selection);
        }

        /// <summary>
        /// Needs the columns list already built (through Columns) and the auto filter made by a
        /// selection change, because both are used directly here.
        /// </summary>
        internal void GetData(ProgressEvent progress)
        {

            progress.UpdateCount = 1;
            ExcelHelper.GetMetric(selection, (r, c, rc, cc) =>
            {
                resultRowsCount = rc;
                resultColumnsCount = cc;
            });
            if (columns.Count > 0)
            {
                var matchexp = ActionProcess.Instance.MatchColumnExpression;
                // Progress steps: one per column the expression enumerates, one after the rows are
                // built and one after the index.
                progress.UpdateCount = matchexp.Count() + 2;
                InitColumns(matchexp, column =>
                  {
                      if (rowsCount <= 0)
                          rowsCount = column.RowsCount;
                      progress.UpdateValue();
                  });
                caseSensitiveMatch = ObroVik.AddIns.XLMergeTables.Options.Instance.CaseSensitiveMatch;
                dataRows = new List<MergeDataRow>(rowsCount);
                Func<string> getKey = null;
                // Rows are numbered from 1. Each row is checked against the auto filter with the
                // header row offset, and hidden rows are marked Filtered so they are not treated
                // as unchecked.
                for (int row = 1; row <= rowsCount; row++)
                {
                    if (getKey == null)
                        getKey = () => GetKey(matchexp, row);
                    MergeDataRow dataRow = new MergeDataRow(row, getKey);
                    if (!(autoFilter.EnableRow(dataRow.ID, headerRowsCount)))
                        dataRow.State = DataRowState.Filtered;
                    dataRows.Add(dataRow);
                }
                progress.UpdateValue();
                // The column values are released once the rows exist, then memory is freed and the
                // derived CreateIndex builds the search index.
                EnumColumn(matchexp, column => column.ReleaseData());
                Utils.ReleaseMemory();
                CreateIndex();
                progress.UpdateValue();
            }
            else
                progress.UpdateValue();
        }

        /// <summary>
        /// Loads the values of each column the expression selects, then passes each column to the
        /// callback if one was given.
        /// </summary>
        internal void InitColumns(MergeExpression exp, Action<MergeDataColumn> columnAction)
        {
            EnumColumn(exp,  column =>
            {
                column.InitData(false);
                if (columnAction != null)
                    columnAction(column);
            });
        }

        internal virtual void InitSelection() { }

        internal virtual void ToggleFilter(bool expand = false) { }

        internal void ReleaseColumns(MergeExpression exp)
        {
            EnumColumn(exp, column => column.ReleaseData());
        }

        internal void ReleaseColumns()
        {
            columns.ForEach(column => column.ReleaseData());
        }

        internal virtual bool PrepareData(ProgressEvent progress)
        {
            return true;
        }

        internal virtual void Join(MergeTable table, ProgressEvent progress) { }

        /// <summary>
        /// Drops the search index and clears each row's key.
        /// </summary>
        internal void ReleaseSearchResources()
        {
            searchIndex = null;
            dataRows.ForEach(row => row.Key = null);
        }

        internal virtual void Update(MergeTable linkTable, ProgressEvent progress, Action actionBackup = null) { }

        internal void UpdateSize(int addRows, int addColumns)
        {
            resultRowsCount += addRows;
            resultColumnsCount += addColumns;
        }

        /// <summary>
        /// Uses the selection field, so a selection must already be set. A sheet info registered
        /// for the selection's worksheet replaces the stored one, and the current selection is then
        /// recorded in it.
        /// </summary>
        internal void UpdateSheetInfo()
        {
            var process = ActionProcess.Instance;
            Microsoft.Office.Interop.Excel.Worksheet ws = selection.Worksheet;
            if (ws != null)
            {
                SheetInfo si = process.GetSheetInfo(ws);
                if (si != null && si != sheetInfo)
                    sheetInfo = si;
                Marshal.ReleaseComObject(ws);
            }
            sheetInfo.StoreSelection(process.ExcelApp);
        }

        /// <summary>
        /// The index passed is the row's position among all rows, counting skipped ones. With
        /// states None, Filtered, None the action gets 1 and then 3. Returning true stops the walk.
        /// </summary>
        internal void EnumUnchecked(Func<MergeDataRow, int, bool> action)
        {
            int index = 1;
            foreach (MergeDataRow item in dataRows)
            {
                if (item.State == DataRowState.None)
                    if (action(item, index))
                        break;
                index++;
            }
        }

        internal int GetUncheckedCount()
        {
            return dataRows.Count(item => item.State == DataRowState.None);
        }

        internal virtual void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        { }

        /// <summary>
        /// Passes on the Next list of each row that has one; rows without it are skipped.
        /// </summary>
        internal void EnumDuplicates(Action<List<MergeDataRow>> getDuplicates)
        {
            dataRows.ForEach(row =>
            {
                if (row.Next != null)
                    getDuplicates(row.Next);
            });
        }

        internal bool CheckMultiAreas()
        {
            return ExcelHelper.GetAreasCount(Selection) > 1;
        }

        /// <summary>
        /// True only when the selection has more rows than header rows. With 1 header row, a 3-row
        /// selection gives true, a 1-row selection gives false, and an empty one stays false.
        /// </summary>
        internal bool CheckTableSize()
        {
            var result = false;
            ExcelHelper.GetMetric(Selection, (row, col, rows, columns) =>
            {
                if (rows >= 1)
                    result = HasHeader ? rows > headerRowsCount : true;
            });
            return result;
        }

        /// <summary>
        /// Checks whether the used range has non-empty cells beside the selection, which would sit
        /// outside the merged data.
        /// </summary>
        internal bool CheckOutsideData()
        {
            var result = false;
            if (SheetInfo.WorkSheet != null)
            {
                var usedRange =  SheetInfo.WorkSheet.UsedRange;
                if (usedRange != null)
                {
                    ExcelHelper.GetMetric(selection, (row1, col1, rowCount1, colCount1) =>
                    {
                        ExcelHelper.GetMetric(usedRange, (row2, col2, rowCount2, colCount2) =>
                        {
                            Microsoft.Office.Interop.Excel.Range otr = null;
                            // Only one strip is tested, in this order: below, then left, then
                            // right. Example: a selection on rows 1–10 and a used range on rows
                            // 1–15 give a strip starting at row 11 with a row offset of 16−11−1=4,
                            // so rows 11–15.
                            if (row2 + rowCount2 > row1 + rowCount1)
                                otr = ExcelHelper.GetRange(SheetInfo.WorkSheet, row1 + rowCount1, col1, (row2 + rowCount2) - (row1 + rowCount1) - 1, colCount1 - 1);
                            else if (col1 > col2)
                                otr = ExcelHelper.GetRange(SheetInfo.WorkSheet, row1, col2, rowCount1 - 1, col1 - col2 - 1);
                            else if (col2 + colCount2 > col1 + colCount1)
                                otr = ExcelHelper.GetRange(SheetInfo.WorkSheet, row1, col1 + colCount1, rowCount1 - 1, (col2 + colCount2) - (col1 + colCount1) - 1);
                            if (otr != null)
                            {
                                result = !ExcelHelper.IsEmptyRange(otr);
                                Marshal.ReleaseComObject(otr);
                            }
                        });
                    });
                    Marshal.ReleaseComObject(usedRange);
                }
            }
            return result;
        }

        /// <summary>
        /// True when the hidden-rows launch condition on the selection does not return Ok.
        /// </summary>
        internal bool CheckHiddenRows()
        {
          var result = false;
          result = !(ObroVik.AddIns.Common.XL.LaunchConditions.Check(Localization.strings.ProductNameShort, new ObroVik.AddIns.Common.XL.LaunchConditions.lcKind[] { ObroVik.AddIns.Common.XL.LaunchConditions.lcKind.RangeHasHiddenRows }, Selection) == ObroVik.AddIns.Common.XL.LaunchConditions.CheckResult.Ok);
          return result;
        }

        /// <summary>
        /// The old filter is disposed before anything else. A new one is made only when a selection
        /// exists, after the table has been reported to the process.
        /// </summary>
        private void DoSelectionChanged()
        {
            tableChanged = true;
            headerAbove = false;
            columns = null;
            if (autoFilter != null)
                autoFilter.Dispose();
            if (selection != null)
            {
                UpdateSheetInfo();
                addressLocal = ExcelHelper.GetAddressLocal(ActionProcess.Instance.ExcelApp, selection, false);
                firstColumnId = selection.Column;
                // Goes through the ListObject setter, which releases the previous list object.
                ListObject = selection.ListObject;
                if (listObject != null)
                {
                    bool showHeader = false;
                    // For a list object, a header exists only if a header range is returned.
                    ExcelHelper.GetListObjectRange(listObject, ExcelHelper.ListObjectRange.Header, r => { showHeader = true; });
                    HasHeader = showHeader;
                }
                else
                {
                    // A plain range with no header rows may take a header row from just above it.
                    // That can replace the selection, so the header test below reads the grown
                    // range.
                    if (selection.ListHeaderRows <= 0)
                        CheckSelectionAbove();
                    HasHeader = selection.ListHeaderRows > 0;

                }
                ActionProcess.Instance.DoSelectionChanged(this);
                autoFilter = new ActiveFilters(this);
            }
        }

        /// <summary>
        /// Grows the selection one row upward and keeps the grown range only if Excel sees header
        /// rows in it. The field is written directly, not through the setter, so DoSelectionChanged
        /// does not run again.
        /// </summary>
        void CheckSelectionAbove()
        {
            ExcelHelper.GrowTop(selection, 1, range =>
            {
                if (range.ListHeaderRows > 0)
                {
                    Marshal.ReleaseComObject(selection);
                    selection = range;
                    headerAbove = true;
                }
                else
                    Marshal.ReleaseComObject(range);
                return false;
            });
        }

        protected virtual void CreateIndex() { }

        /// <summary>
        /// Joins the trimmed cells of each matched column with '♦' after each value; the master or
        /// lookup id is used depending on the table's role. Values "A " and "b" give "A♦b♦", or
        /// "a♦b♦" when matching ignores case. Ids outside 1..Columns.Count are skipped.
        /// </summary>
        protected virtual string GetKey(MergeExpression exp, int index)
        {
            string result = string.Empty;
            exp.Exec((masterID, lookupID) =>
            {
                int id = isMaster ? masterID : lookupID;
                if ((id > 0) && (id <= columns.Count))
                {
                    string val = TrimWhiteSpace(columns[id - 1].Values[index, 1]);
                    result += val + '♦';
                }
                return false;
            });
            if (!caseSensitiveMatch)
                result = result.ToLower();
            return result;
        }

        /// <summary>
        /// Null gives an empty string. Otherwise the value's text is trimmed of spaces, tabs,
        /// vertical tabs, line feeds and apostrophes at both ends.
        /// </summary>
        private string TrimWhiteSpace(object text)
        {
            return (text != null) ? text.ToString().Trim(new char[] { ' ', '\t', '\v', '\n', '\v', '\'' }) : string.Empty;
        }

        /// <summary>
        /// Reads the header rows plus one more row, limited to the selection's row count. With 1
        /// header row and 50 rows, 2 rows are read; a 1-row selection gives 1.
        /// </summary>
        private void InitHeaderData()
        {
            ExcelHelper.GetMetric(Selection, (row, col, rowsCount, colsCount) =>
            {
                int rows = HeaderRowsCount + 1;
                if (rows > rowsCount)
                    rows = rowsCount;
                Microsoft.Office.Interop.Excel.Range headerRange = Selection.get_Resize(rows, Type.Missing);
                if (headerRange != null)
                {
                    headerData = ExcelHelper.GetValues(headerRange);
                    Marshal.ReleaseComObject(headerRange);
                }
            });
        }

        /// <summary>
        /// The reference style and header data are taken once before each MergeDataColumn is built.
        /// The header data is cleared again afterwards, so it exists only while the columns are
        /// built.
        /// </summary>
        private void InitColumns()
        {
            var refStyle = ActionProcess.Instance.ExcelApp.ReferenceStyle;
            columns = new List<MergeDataColumn>();
            InitHeaderData();
            ExcelHelper.EnumColumns(Selection, (column, id) =>
            {
                columns.Add(new MergeDataColumn(this, column, id, refStyle));
                return false;
            });
            headerData = null;
            origColumnsCount = columns.Count;
        }
  }
}
