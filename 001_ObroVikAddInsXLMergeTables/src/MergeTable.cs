using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables
{
    /// <summary>
    /// Base for the master and lookup tables of a merge: holds the selected range, its columns, one
    /// MergeDataRow per data row with a match key, and the result size. COM objects held here are
    /// released when replaced.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class MergeTable
    {
        #region Fields
        private SheetInfo sheetInfo;
        private Excel.Range selection;
        private Excel.Range headerRange;
        private int rowsCount;
        private bool tableChanged = true;
        #endregion

        #region Accessors
        internal SheetInfo SheetInfo { get { return sheetInfo; } }

        internal Excel.Range HeaderRange
        {
            get { return headerRange; }
            set
            {
                // Replacing the range releases the previous COM object, so no one may keep using
                // the old range after assigning a new one.
                if (headerRange != value)
                {
                    if (headerRange != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(headerRange);
                    headerRange = value;
                }
            }
        }

        internal Excel.Range Selection
        {
            get { return selection; }
            set
            {
                // A new selection releases the old range and then resets columns, filter and sheet
                // info through doSelectionChanged.
                if (selection != value)
                {
                    if (selection != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(selection);
                    
                    selection = value;
                    doSelectionChanged();
                }
            }
        }

        internal Excel.ListObject ListObject
        {
            get { return listObject; }
            private set
            {
                if (listObject != value)
                {
                    if (listObject != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(listObject);
                    
                    listObject = value;
                }
            }
        }

        internal bool TableChanged
        {
            // Reading this clears the flag: the first read after a selection change returns true,
            // later reads return false until the selection changes again.
            get
            {
                bool changed = tableChanged;
                tableChanged = false;
                return changed;
            }
        }
        internal FastSearch<MergeDataRow> SearchIndex
        {
            get { return searchIndex; }
        }
        internal List<MergeDataColumn> Columns
        {
            get
            {
                // Columns are built lazily from HeaderData. If HeaderData is null, FillColumns
                // returns early and this still returns null.
                if (columns == null)
                    FillColumns(false);

                return columns;
            }
        }

        internal string AddressLocal { get { return addressLocal; } }
        internal bool HasHeader { get { return headerRowsCount > 0; } }
        internal bool HasListObject { get { return listObject != null; } }
        internal int HeaderRowsCount{ get { return headerRowsCount; } }
        internal int RowsCount { get { return rowsCount; } }
        internal int FirstColumnID { get { return firstColumnId; } }
        internal bool IsMaster { get { return isMaster; } }
        internal virtual string Prefix { get { return String.Empty; } }
        internal int UnmathRowsCount { get { return unmatchRowsCount; } }
        #endregion

        #region Fields
        protected Excel.ListObject listObject;
        protected List<MergeDataRow> dataRows = null;
        protected List<MergeDataColumn> columns = null;
        protected FastSearch<MergeDataRow> searchIndex = null;
        protected int firstColumnId = 0; //Id of the first visible column

        //Number of all resulting rows, both Master and Lookup
        protected int resultRowsCount; //number of all rows

        //Number of all resulting columns,  of Master table
        protected int resultColumnsCount;

        //Number of Master's columns
        protected int origColumnsCount;

        //Number of header rows
        internal int headerRowsCount;

        //True if this table is a Master table, otherwise this is a lookup table.
        protected bool isMaster;

        //Number of unmatched Lookup's rows
        protected int unmatchRowsCount;

        protected ActiveFilters autoFilter = null;
        internal List<ColumnData> HeaderData = null;
        protected bool headerAbove = false;

        internal bool DataChanged;

        private bool caseSensitiveMatch = true;

        private string addressLocal = String.Empty;
        #endregion

        #region Constructor
        internal MergeTable(SheetInfo sheet)
        {
            sheetInfo = sheet;
            isMaster = false;
        }
        internal virtual void Dispose()
        {
            HeaderRange = null;
            ListObject = null;
            Selection = null;

            if (columns != null)
            {
                foreach (MergeDataColumn column in columns)
                    column.Dispose();
            }
        }
        #endregion

        #region Activate
        internal void Activate()
        {
            if (headerAbove)
            {
                ExcelHelper.ReduceTop(Selection, 1,
                    (Excel.Range range) => 
                    {
                        ExcelHelper.ActivateRange(range);
                        return true;
                    }
                    );
            }
            else
            {
                ExcelHelper.ActivateRange(Selection);
            }
        }
        #endregion

        #region GetData
        //Check the selected range and build a list of MergeDatacolumns
        //Fill the resulting members
        internal void GetData(ProgressEvent progress)
        {
            // Reads the columns field directly, so the columns must already be built before this
            // runs.
            progress.UpdateCount = 1;

            //Count resulting rows and columns
                ExcelHelper.GetMetric(selection, 
                        (int row, int col, int rowCount, int colCount) =>
                            {
                                resultRowsCount = rowCount;
                                resultColumnsCount = colCount;
                            }
                    );

            if (columns.Count > 0) {
                MergeExpression matchexp = ActionProcess.Instance.MatchColumnExpression;
                // One progress step per match column while its data is loaded, plus two: one after
                // the rows are created and one after the index is built.
                progress.UpdateCount = matchexp.Count() + 2;

                //Initialize the first column to get the number of rows
                InitColumns(matchexp,
                    (MergeDataColumn column) => {
                        // rowsCount is set only while it is not positive, so it keeps the row
                        // count of the first match column initialized.
                        if (rowsCount <= 0)
                            rowsCount = column.RowsCount;

                        progress.UpdateValue();
                    });

                //Needed when masched according to more than 1 value
                caseSensitiveMatch = Options.Instance.CaseSensitiveMatch;

                //Create as many rows as needed
                dataRows = new List<MergeDataRow>(rowsCount);
                // Row IDs are 1-based, the same as the row index into a column's Values array.
                for (int row = 1; row <= rowsCount; row++)
                    {
                        MergeDataRow data = new MergeDataRow(row,
                            () => { return GetKey(matchexp, row); }
                            );

                        // Rows hidden by the active filter are marked Filtered, which keeps them
                        // out of the lookup index and out of Join.
                        if (!autoFilter.EnableRow(data.ID, headerRowsCount))
                            data.State = DataRowState.Filtered;
                        
                        dataRows.Add(data);
                    }

                progress.UpdateValue();

                //Special cycle to create the Hash in
                EnumColumn(matchexp, (MergeDataColumn column) => {  
                    column.ReleaseData();
                });

                Utils.ReleaseMemory();
                // Only LookupMergeTable builds an index; the base and master versions do nothing.
                CreateIndex();
                progress.UpdateValue();
            }
            else
                progress.UpdateValue();
        }

        internal void InitColumns(MergeExpression exp, Action<MergeDataColumn> columnAction)
        {
            EnumColumn(exp, (MergeDataColumn column) => {
                                //fill in cache
                                column.InitData(false);
                                //call delegate
                                if (columnAction != null)
                                    columnAction(column);
                            }

                        );
        }
        #endregion

        #region InitSelection
        /// <summary>
        /// Completely new range was selected, it is too heavy for resizing.
        /// </summary>
        internal virtual void InitSelection()
        {
        }
        #endregion

        #region ToggleFilter
        internal virtual void ToggleFilter(bool expand = false)
        {
        }
        #endregion

        #region ReleaseColumns
        internal void ReleaseColumns()
        {
            columns.ForEach((MergeDataColumn column) =>
            {
                column.ReleaseData();
            });
        }
        #endregion

        #region PrepareData
        internal virtual bool PrepareData(ProgressEvent progress)
        {
            return true;
        }
        #endregion

        #region Join
        internal virtual void Join(MergeTable table, ProgressEvent progress)
        {
        }
        #endregion

        #region cleanSearchIndex
        /// <summary>
        /// After this, SearchIndex is null and every row key is cleared, so Join needs a new
        /// GetData before it can run again.
        /// </summary>
        internal void ReleaseSearchResources()
        {
            searchIndex = null;
            dataRows.ForEach((MergeDataRow row) =>
            {
                row.Key = null;
            });
        }
        #endregion

        #region Update
        internal virtual void Update(MergeTable linkTable, ProgressEvent progress, Action actionBackup=null)
        {
        }

        /// <summary>
        /// Grows the result size used when the list object is resized and when number formats are
        /// applied. For example, 2 added columns on a 10-column table give 12.
        /// </summary>
        internal void UpdateSize(int addRows, int addColumns)
        {
            resultRowsCount += addRows;
            resultColumnsCount += addColumns;
        }
        #endregion

        #region UpdateSheetInfo
        /// <summary>
        /// Switches to the SheetInfo of the selection's worksheet when it differs, then releases
        /// the worksheet reference. StoreSelection runs even when no worksheet was returned.
        /// </summary>
        internal void UpdateSheetInfo()
        {
            ActionProcess action = ActionProcess.Instance;
            Excel.Worksheet worksheet = this.selection.Worksheet;

            if (worksheet != null)
            {
                SheetInfo newInfo = action.GetSheetInfo(worksheet);

                if (newInfo != null && newInfo != sheetInfo)
                    sheetInfo = newInfo;

                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
            }
            
            sheetInfo.StoreSelection(action.ExcelApp);
        }
        #endregion

        #region EnumUnchecked
        //Enumerator of all unchecked rows.
        internal void EnumUnchecked(Func<MergeDataRow, int, bool> action)
        {
            // rowNum counts every row, including rows that are skipped, so it is the row's 1-based
            // position in dataRows. A true result from the action stops the loop.
            int rowNum = 1;
            foreach (MergeDataRow row in dataRows)
            {
                if (row.State == DataRowState.None && action(row, rowNum))
                {
                    break;
                }
                rowNum++;
            }
        }

        internal int GetUncheckedCount()
        {
            // After Join, only rows that were never matched or filtered still have State None.
            return dataRows.Count(item => { return item.State == DataRowState.None; } );
        }
        #endregion

        #region EnumColumn
        internal virtual void EnumColumn(MergeExpression exp, Action<MergeDataColumn> action)
        {
        }
        #endregion

        #region EnumDuplicates
        internal void EnumDuplicates(Action<List<MergeDataRow>> getDuplicates)
        {
            // Only rows that got extra matches have a Next list; each list is passed once.
            dataRows.ForEach((MergeDataRow row) =>
                {
                    if(row.Next != null)
                        getDuplicates(row.Next);
                }
            );
        }
        #endregion

        #region CheckOutsideData
        /// <summary>
        /// Tests a single area beside the selection: below it if the used range reaches further
        /// down, otherwise to its left, otherwise to its right. For example, with the selection on
        /// rows 2..11 and the used range on rows 1..15, rows 12..15 are tested (12 + 3 offset).
        /// </summary>
        internal bool CheckOutsideData()
        {
            bool foundData = false;

            if (this.SheetInfo.WorkSheet != null)
            {
                Excel.Range usedRange = this.SheetInfo.WorkSheet.UsedRange;
                if (usedRange != null)
                {
                    ExcelHelper.GetMetric(selection,
                        (int row1, int col1, int rowCount1, int colCount1) =>
                            ExcelHelper.GetMetric(usedRange,
                            (int row2, int col2, int rowCount2, int colCount2) =>
                                {
                                    Excel.Range range = null;

                                    if (row2 + rowCount2 > row1 + rowCount1)
                                        range = ExcelHelper.GetRange(this.SheetInfo.WorkSheet,
                                            row1 + rowCount1, col1, row2 + rowCount2 - (row1 + rowCount1) - 1, colCount1 - 1
                                        );
                                    else if (col1 > col2)
                                        range = ExcelHelper.GetRange(this.SheetInfo.WorkSheet,
                                            row1, col2, rowCount1 - 1, col1 - col2 - 1
                                        );
                                    else if (col2 + colCount2 > col1 + colCount1)
                                        range = ExcelHelper.GetRange(this.SheetInfo.WorkSheet,
                                            row1, col1 + colCount1,  rowCount1 - 1, (col2 + colCount2) - (col1 + colCount1) - 1
                                        );

                                    if (range != null)
                                    {
                                        foundData = !ExcelHelper.IsEmptyRange(range);
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                                    }
                                }
                                )
                        );

                    System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
                }
            }

            return foundData;
        }
        #endregion

        #region CheckHiddenRows
        internal bool CheckHiddenRows()
        {
            bool cancel = false;

            // Returns true only when the user stops at the hidden-rows prompt. A protected
            // selection skips the check.
            if (!Selection.IsProtected() && 
                    LaunchConditions.Check(AddinImages.merge_tables_all_16_64, 
                        strings.ProductNameShort,
                        new LaunchConditions.lcKind[] { LaunchConditions.lcKind.ExcelCheckHiddenRows },
                        Selection) != LaunchConditions.CheckResult.Continue
                )
                cancel = true;

            return cancel;
        }
        #endregion

        #region UpdateHeaderParams

        /// <summary>
        /// Updates header params (such as number of header rows) with specified one.
        /// </summary>
        /// <param name="controllerItem">Controller item with header params to update from.</param>
        internal void UpdateHeaderParams(SelectRangeControllerItem controllerItem)
        {
            this.headerRowsCount = controllerItem.SelectedRange.HeaderRowsCount;
        }

        #endregion

        #region doSelectionChanged
        private void doSelectionChanged()
        {
            // Drops the columns so the next Columns read rebuilds them from HeaderData, and
            // replaces the filter only when there is a new selection.
            this.tableChanged = true;
            headerAbove = false;
            columns = null;

            if (autoFilter != null)
				autoFilter.Dispose();

            if (selection != null)
            {
                // Sheet info and the local address are refreshed before listeners are told of the
                // change.
                UpdateSheetInfo();
                addressLocal = ExcelHelper.GetAddressLocal(ActionProcess.Instance.ExcelApp, selection, false);

                ActionProcess.Instance.DoSelectionChanged(this);

                autoFilter = new ActiveFilters(this);
            }
        }
        #endregion

        #region CreateIndex
		protected virtual void CreateIndex()
		{
		}
		#endregion

        #region GetKey
        /// <summary>
        /// Builds the match key by joining the trimmed text of each match column, each followed by
        /// "♦", so "ab"+"c" and "a"+"bc" give different keys. For example, "A1" and " b " give
        /// "A1♦b♦", or "a1♦b♦" when matching ignores case. Column IDs are 1-based and out-of-range
        /// IDs are skipped. If every part is empty, the key is String.Empty.
        /// </summary>
        protected virtual string GetKey(MergeExpression exp, int index)
        {
            bool isEmpty = true;
            string key = String.Empty;

            exp.Exec(
                (int masterID, int lookupID) =>
                    {
                        //add an expression to get full non-case senstive key
                        int colID = isMaster ? masterID : lookupID;
                        if (colID > 0 && colID <= columns.Count)
                        {
                            string text = trimWhiteSpace(columns[colID - 1].Values[index, 1]);

                            key += text + "♦";

                            if (!String.IsNullOrEmpty(text))
                                isEmpty = false;
                        }

                        // False lets Exec go on to the next column pair.
                        return false;
                    }
                );

            return isEmpty == false ? (caseSensitiveMatch == false ? key.ToLower() : key) : String.Empty;
        }

        private string trimWhiteSpace(object text)
        {
            // Trims spaces, tabs, vertical tabs, line feeds and apostrophes from both ends. Null
            // gives an empty string.
            return text != null ? text.ToString().Trim(new[] { ' ', '\t', '\v', '\n', '\v', '\'' }) : String.Empty;
        }
        #endregion

        #region FillColumns

        /// <summary>
        /// Fills <see cref="columns"/> from <see cref="HeaderData"/>.
        /// </summary>
        /// <param name="onlyRefreshText">If true, only refreshes text in <see cref="columns"/>, otherwise rebuilds <see cref="columns"/> first.</param>
        internal void FillColumns(bool onlyRefreshText)
        {
            // With onlyRefreshText, column i is refreshed from HeaderData[i], so both lists must
            // have the same count and order.
            if (this.HeaderData == null)
                return;

            if (this.columns == null)
                this.columns = new List<MergeDataColumn>();

            if(!onlyRefreshText)
            {
                var refStyle = ActionProcess.Instance.ExcelApp.ReferenceStyle;

                this.columns.Clear();
                foreach (var columnData in this.HeaderData)
                {
                    var range = RangeWrapper.GetRangeByAddress(columnData.FullAddress);
                    this.columns.Add(new MergeDataColumn(this, range, columnData.Index, refStyle, !columnData.Visible) {EditName = columnData.OriginalName});
                }
            }

            for (int i = 0; i < this.columns.Count; i++)
            {
                var column = this.columns[i];
                var columnData = this.HeaderData[i];

                column.Name = columnData.Name;
                column.EditName = columnData.OriginalName;
                column.Content = columnData.FirstCellContent;
            }

            // Columns appended later, such as new or status columns, come after this count. That
            // is how Update tells them apart from the original columns.
            this.origColumnsCount = columns.Count;
        }
        #endregion
    }
}
