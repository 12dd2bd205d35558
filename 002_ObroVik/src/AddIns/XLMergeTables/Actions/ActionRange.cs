/*
 * Models the two Excel ranges in a merge-tables action and the result shown afterwards.
 * SetBaseRange takes a user range or table, works out where the header sits, splits it into
 * HeaderRange and DataRange, and builds RangeColumns as display names. The HasHeaderRow setter
 * re-splits the range and, after SetBaseRange has finished, refreshes the names in place, keeping
 * each item's key flag and index. RangeSource adds per-merge column mappings and row counters.
 * ActionResult holds the resulting ranges and reselects them in Excel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.XLMergeTables.Actions {
    /// <summary>
    /// Fixed set of named action choices built through a private constructor, so the four static
    /// instances are the only values and compare by reference; ToString returns the display Name.
    /// </summary>
    internal sealed class ColumnActionType {
        /// <Summary>
        ///        Do not perform any action
        /// </Summary>
        public static readonly ColumnActionType None = new ColumnActionType("None");
        /// <Summary>
        ///        Add data to the end
        /// </Summary>
        public static readonly ColumnActionType AddToTheEnd = new ColumnActionType("Add to the end");
        /// <Summary>
        ///        Update the values in the specified range
        /// </Summary>
        public static readonly ColumnActionType UpdateValuesIn = new ColumnActionType("Update values in");
        /// <Summary>
        ///        Match with other range
        /// </Summary>
        public static readonly ColumnActionType MatchWith = new ColumnActionType("Match with");

        private ColumnActionType(string Name) {
            this.Name = Name;
        }
        public string Name { get; private set; }
        public override string ToString() {
            return Name;
        }
    }

    /// <summary>
    /// One column of a range as shown to the user; ColumnIndex stays -1 until the item is added to
    /// an xlColumnList.
    /// </summary>
    internal sealed class xlColumnListItem {

        private string columnName;
        public string ColumnName {
            get { return this.columnName; }
            set { this.columnName = value; }
        }

        private bool isKeyColumn;
        public bool IsKeyColumn {
            get { return this.isKeyColumn; }
            set { this.isKeyColumn = value; }
        }

        private int columnIndex = -1;
        public int ColumnIndex {
            get { return this.columnIndex; }
            set { this.columnIndex = value; }
        }

        public xlColumnListItem(string AColumnName) {
            ColumnName = AColumnName;
        }

        public override string ToString() {
            return ColumnName;
        }
    }

    /// <summary>
    /// Pairs a column of the first range with the column of the second range it is mapped to.
    /// </summary>
    internal sealed class xlUpdatedColumnsItem {

        public xlColumnListItem Range1Column { get; set; }

        public xlColumnListItem Range2Column { get; set; }

        public xlUpdatedColumnsItem() {
        }

        public xlUpdatedColumnsItem(xlColumnListItem ARange1Column, xlColumnListItem ARange2Column) {
            Range1Column = ARange1Column;
            Range2Column = ARange2Column;
        }
    }

    /// <summary>
    /// Column list of one xlRange that numbers items as they are added and keeps a separate
    /// KeyColumns list for the columns chosen as keys.
    /// </summary>
    internal sealed class xlColumnList 
        : IList<xlColumnListItem> {
        private readonly List<xlColumnListItem> list;
        public readonly List<xlColumnListItem> KeyColumns;

        private xlRange parent;
        public xlRange Parent {
            get { return this.parent; }
        }

        /// <summary>
        /// Looks up a column by name using a case-insensitive, current-culture match; returns null
        /// when no column matches, and returns the first match when names repeat.
        /// </summary>
        public xlColumnListItem this[string index] {
            get {
                return list.Find(item => item.ColumnName.Equals(index, StringComparison.CurrentCultureIgnoreCase));
            }
        }

        public xlColumnList(xlRange AParent) {
            parent = AParent;
            list = new List<xlColumnListItem>();
            KeyColumns = new List<xlColumnListItem>();
        }        

        public void Add(string AColumnName) {
            var item = new xlColumnListItem(AColumnName);
            list.Add(item);
            // ColumnIndex is the list count after the add, so it is 1-based: the first column
            // added gets 1 and the third gets 3. Insert and the int indexer set no index.
            item.ColumnIndex = list.Count;
        }

        public string[] GetColumnNames() {
            var result = new string[list.Count];
            for(var i = 0; i < list.Count; i++)
                result[i] = list[i].ColumnName;
            return result;
        }

        #region IList<xlColumnListItem> Members

        public int IndexOf(xlColumnListItem item) {
            return list.IndexOf(item);
        }

        public void Insert(int index, xlColumnListItem item) {
            list.Insert(index, item);
        }

        public void RemoveAt(int index) {
            list.RemoveAt(index);
        }

        public xlColumnListItem this[int index] {
            get {
                return list[index];
            }
            set {
                list[index] = value;
            }
        }

        #endregion

        #region ICollection<xlColumnListItem> Members

        public void Add(xlColumnListItem item) {
            list.Add(item);
            item.ColumnIndex = list.Count;
        }

        /// <summary>
        /// Also empties KeyColumns, so a full rebuild of the columns drops every key choice.
        /// </summary>
        public void Clear() {
            list.Clear();
            KeyColumns.Clear();
        }

        public bool Contains(xlColumnListItem item) {
            return list.Contains(item);
        }

        public void CopyTo(xlColumnListItem[] array, int arrayIndex) {
            list.CopyTo(array, arrayIndex);
        }

        public int Count {
            get { return list.Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }

        public bool Remove(xlColumnListItem item) {
            // Resets the key flag before removal; the item is not taken out of KeyColumns here.
            item.IsKeyColumn = false;
            return list.Remove(item);
        }

        #endregion

        #region IEnumerable<xlColumnListItem> Members

        public IEnumerator<xlColumnListItem> GetEnumerator() {
            return list.GetEnumerator() as IEnumerator<xlColumnListItem>;
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return list.GetEnumerator() as IEnumerator;
        }

        #endregion
    }

    /// <summary>
    /// One side of the merge, wrapping a worksheet range or table and exposing its header, data
    /// block and column names.
    /// </summary>
    internal class xlRange {
        /// <summary>
        /// Placeholder used for a blank header cell; the parentheses set it apart from the
        /// unbracketed name used when the range has no header at all.
        /// </summary>
        public const string COLUMN_NAME_FORMAT_IF_HAS_HEADER = "(Column {0})";
        public const string COLUMN_NAME_FORMAT_IF_NO_HEADER = "Column {0}";

        protected ActionProcess parent;

        public int DataRangeOriginalRowsCount { get; private set; }

        public adxRangeUtils.TExcelRangePos DataRangeOriginalPos { get; private set; }

        /// <summary>
        /// True when the header row lies just above BaseRange (a table's header, or a header Excel
        /// detects above a plain range) rather than in BaseRange's first row.
        /// </summary>
        protected bool baseRangeHasHeaderRowAbove = false;

        public Microsoft.Office.Interop.Excel.Range DataRange { get; private set; }

        public Microsoft.Office.Interop.Excel.Range BaseRange { get; private set; }

        public Microsoft.Office.Interop.Excel.Range HeaderRange { get; private set; }

        public Microsoft.Office.Interop.Excel.Worksheet RangeWorksheet { get; private set; }

        public bool RangeChanged { get; set; } 

        public string RangeAddress { get; set; }

        public Microsoft.Office.Interop.Excel.Worksheet RangeSheet { get; set; }

        private bool hasHeaderRow = false;
        /// <summary>
        /// Setting this re-splits BaseRange into header and data parts and records the data block's
        /// row count and position.
        /// </summary>
        public bool HasHeaderRow {
            get { return hasHeaderRow; }
            set {
                Microsoft.Office.Interop.Excel.Range dataRangeTemp = null, headerRangeTemp = null;
                try {
                    hasHeaderRow = (object)value != null ? value : false;
                    if (hasHeaderRow) {
                        if (baseRangeHasHeaderRowAbove) {
                            DataRange = BaseRange;
                            // Header above the data: the data is the whole base range, and the
                            // header is its first row moved up one row.
                            HeaderRange = BaseRange.get_Resize(1, BaseRange.Columns.Count).get_Offset(-1, 0);
                        }
                        else {
                            // A one-row range cannot hold both a header and data, so the setter
                            // calls itself with false and falls back to treating the whole row as
                            // data.
                            if (BaseRange.Rows.Count == 1) {
                                HasHeaderRow = false;
                            }
                            else {
                                // Header in the first row: the data is the range shrunk by one row
                                // and shifted down one. A 10-row range gives a 9-row data block
                                // starting at row 2.
                                DataRange = BaseRange.get_Resize(BaseRange.Rows.Count - 1, BaseRange.Columns.Count).get_Offset(1, 0);
                                HeaderRange = BaseRange.Rows[1, Type.Missing] as Microsoft.Office.Interop.Excel.Range;
                            }
                        }
                    }
                    else {
                        DataRange = BaseRange;
                        HeaderRange = null;
                    }

                    // Original row count and position are taken here, at split time, before any
                    // merge step changes the range.
                    if ((object)DataRange != null) {
                        DataRangeOriginalRowsCount = DataRange.Rows.Count;
                        DataRangeOriginalPos = adxRangeUtils.GetRangePos(DataRange);
                    }

                    // False while SetBaseRange runs, so the setter does not fill names there;
                    // after that, a toggle only renames the existing items.
                    if (this.canCall_FillColumnNames_from_HasHeaderRow)
                        FillColumnNames(true);
                }
                finally {
                    adxUtils.ReleaseComObject(dataRangeTemp);
                    adxUtils.ReleaseComObject(headerRangeTemp);
                }
            }
        }


        /// <summary>
        /// Created once in the constructor and never replaced; FillColumnNames either renames its
        /// items or clears and refills it.
        /// </summary>
        public readonly xlColumnList RangeColumns;

        private bool canCall_FillColumnNames_from_HasHeaderRow;
        /// <summary>
        /// The order matters: the refresh flag is turned off, the header is detected, HasHeaderRow
        /// is set, a full rebuild runs, and only then is the flag turned back on.
        /// </summary>
        public virtual void SetBaseRange(Microsoft.Office.Interop.Excel.Range ABaseRange) {
            canCall_FillColumnNames_from_HasHeaderRow = false;

            BaseRange = ABaseRange;
            RangeWorksheet = BaseRange.Worksheet;

            if (adxRangeUtils.HasListObject(ABaseRange)) {
                var listObject = adxRangeUtils.GetListObject(ABaseRange);
                // For a table, only the body is used as the base range, and whether the table has
                // a header row decides if a header sits above it.
                BaseRange = adxListObjectUtils.Get_DataBodyRange(listObject);
                baseRangeHasHeaderRowAbove = adxListObjectUtils.HasHeaderRow(listObject);
            }
            else {
                // A plain range has a header above it when it has no header of its own, does not
                // start on row 1, and Excel reports exactly one header row once the range is
                // extended one row up.
                baseRangeHasHeaderRowAbove = BaseRange.ListHeaderRows == 0 &&
                                            ((BaseRange.Cells[1, 1] as Microsoft.Office.Interop.Excel.Range).Row > 1) &&
                                            BaseRange.get_Offset(-1, 0).get_Resize(BaseRange.Rows.Count + 1, BaseRange.Columns.Count).ListHeaderRows == 1;
            }
            
            HasHeaderRow = baseRangeHasHeaderRowAbove || (!baseRangeHasHeaderRowAbove && BaseRange.ListHeaderRows == 1);

            FillColumnNames(false);

            canCall_FillColumnNames_from_HasHeaderRow = true;
        }

        public event AfterFillColumnNamesDelegate AfterFillColumnNames;

        private static int CompareColumnItemByname(xlColumnListItem item1, xlColumnListItem item2) {
            if ((object)item1 == null)
                if ((object)item2 == null)
                    return 0;
                else
                    return -1;
            else if ((object)item2 == null)
                return 1;
            else {
                var result = item1.ColumnName.CompareTo(item2.ColumnName);
                if (result != 0)
                    return result;
                else
                    return item1.ColumnName.CompareTo(item2.ColumnName);
            }
        }

        /// <summary>
        /// Builds one name per data column. When AOnlyRefreshText is true and columns already
        /// exist, it renames them in place; otherwise it rebuilds the list.
        /// </summary>
        protected void FillColumnNames(bool AOnlyRefreshText) {
            if ((object)BaseRange == null) return;
            Microsoft.Office.Interop.Excel.Range headers = null;
            try {
                headers = DataRange.Columns;
                string[] newColumnNames = new string[headers.Count];
                if (HasHeaderRow) {
                    object[,] values = null;
                    // Value of a multi-cell range is a 2-D array, while a single cell yields a
                    // scalar, which is wrapped below into a 1x1 array with lower bounds of 1 so
                    // both cases share one loop.
                    object HeaderRangeValue = HeaderRange.get_Value(System.Reflection.Missing.Value);
                    if (HeaderRangeValue is System.Array) {
                        values = (object[,])HeaderRangeValue;
                    }
                    else {
                        values = (object[,])System.Array.CreateInstance(
                                typeof(System.Object),
                                new int[2] { 1, 1 }, new int[2] { 1, 1 });
                        values[1, 1] = HeaderRangeValue;
                    }
                    int newIndex = 0;
                    int lowerBound1 = values.GetLowerBound(0);
                    int lowerBound2 = values.GetLowerBound(1);
                    // Walks along the first row of the header values, one column per data column,
                    // starting from the array's own lower bounds.
                    while (newIndex < newColumnNames.Length) {
                        newColumnNames[newIndex] = ((object)values[lowerBound1, lowerBound2] != null) ? values[lowerBound1, lowerBound2].ToString() : string.Empty;

                        newColumnNames[newIndex] = newColumnNames[newIndex].Replace("\n", " ");

                        if (string.IsNullOrEmpty(newColumnNames[newIndex])) {
                            // A blank header is named by its sheet column. With the header
                            // starting in column B, the third blank cell is column 4, giving
                            // "(Column D)" in A1 style or "(Column 4)" in R1C1 style.
                            var columnNumber = HeaderRange.Column + newIndex;
                            if (adxExcelUtils.Application.ReferenceStyle == XlReferenceStyle.xlA1) {
                                newColumnNames[newIndex] = string.Format(COLUMN_NAME_FORMAT_IF_HAS_HEADER, adxRangeUtils.ColumnNumberToName(columnNumber));
                            }
                            else {
                                newColumnNames[newIndex] = string.Format(COLUMN_NAME_FORMAT_IF_HAS_HEADER, columnNumber);
                            }
                        }
                        ++newIndex;
                        ++lowerBound2;
                    }
                }
                else {
                    for (var i = 0; i < newColumnNames.Length; i++) {
                        var columnNum = headers.Column + i;
                        if (adxExcelUtils.Application.ReferenceStyle == XlReferenceStyle.xlA1)
                            newColumnNames[i] = string.Format(COLUMN_NAME_FORMAT_IF_NO_HEADER, adxRangeUtils.ColumnNumberToName(columnNum));
                        else
                            newColumnNames[i] = string.Format(COLUMN_NAME_FORMAT_IF_NO_HEADER, columnNum);
                    }
                }


                // In-place renaming keeps each item's IsKeyColumn and ColumnIndex, and assumes the
                // list has at least as many items as the new names.
                if (AOnlyRefreshText && RangeColumns.Count > 0) {
                    for (int i = 0; i < newColumnNames.Length; i++)
                        RangeColumns[i].ColumnName = newColumnNames[i];
                }
                else {
                    RangeColumns.Clear();
                    for (int i = 0; i < newColumnNames.Length; i++)
                        RangeColumns.Add(newColumnNames[i]);
                }

                // Makes header names unique: names equal apart from case are grouped, and each
                // member of a group gets a numbered prefix in column order. For example, "Name"
                // and "name" become "(1) Name" and "(2) name".
                if (HasHeaderRow) {
                    SortedDictionary<string, List<xlColumnListItem>> tempColumns = new SortedDictionary<string, List<xlColumnListItem>>();
                    string key = string.Empty;
                    List<xlColumnListItem> val = null;
                    foreach (var item in RangeColumns) {
                        key = item.ColumnName.ToLower();
                        if (!tempColumns.TryGetValue(key, out val)) {
                            val = new List<xlColumnListItem>();
                            tempColumns.Add(key, val);
                        }
                        val.Add(item);
                    }

                    int newIndex = -1;
                    foreach (var item in tempColumns) {
                        val = item.Value;
                        if (val.Count > 1) {
                            newIndex = 1;
                            foreach (var val2 in val) {
                                val2.ColumnName = string.Format("({0}) {1}", newIndex++, val2.ColumnName);
                            }
                        }
                    }
                }
                

                // Fired after every fill, with the refresh-only flag, so listeners can tell a
                // rename from a rebuild.
                if ((object)AfterFillColumnNames != null)
                    AfterFillColumnNames(this, AOnlyRefreshText);
            }
            finally {
                adxUtils.ReleaseComObject(headers);
            }
        }

        protected bool oldWorkbookSaved = false;
        /// <summary>
        /// Records the workbook's Saved flag so RestoreWorkbookSavedState can put it back after
        /// changes made by the action.
        /// </summary>
        internal void SaveWorkbookSavedState() {
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            try {
                workbook = RangeWorksheet.Parent as Microsoft.Office.Interop.Excel.Workbook;
                oldWorkbookSaved = workbook.Saved;
            }
            finally {
                adxUtils.ReleaseComObject(workbook);
            }
        }

        internal void RestoreWorkbookSavedState() {
            Microsoft.Office.Interop.Excel.Workbook workbook = null;
            try {
                workbook = RangeWorksheet.Parent as Microsoft.Office.Interop.Excel.Workbook;
                // Restores the flag only when it differs from the recorded one; otherwise the
                // recorded value is reset to false.
                if (workbook.Saved != oldWorkbookSaved) {
                    workbook.Saved = oldWorkbookSaved;
                }
                else
                    oldWorkbookSaved = false;
            }
            finally {
                adxUtils.ReleaseComObject(workbook);
            }
        }

        public xlRange(ActionProcess AParent) {
            parent = AParent;
            RangeColumns = new xlColumnList(this);
            RangeAddress = string.Empty;
        }
    }

    /// <summary>
    /// Range that receives or supplies merged data; it holds the column mappings chosen for the
    /// action and the row counts it reports.
    /// </summary>
    internal class RangeSource : xlRange {
        /// <summary>
        /// Pairs of mapped columns whose values are updated.
        /// </summary>
        public readonly List<xlUpdatedColumnsItem> UpdatedColumns;

        /// <summary>
        /// Columns of the second range added to this range.
        /// </summary>
        public readonly List<xlColumnListItem> InsertedRange2Columns;

        public int MatchedRowsCount { get; set; }
        public int AddedNewRowsCount { get; set; }
        public int ProcessedRowsCount { get; set; }

        public RangeSource(ActionProcess AParent)
            : base(AParent) {
            InsertedRange2Columns = new List<xlColumnListItem>();
            UpdatedColumns = new List<xlUpdatedColumnsItem>();
        }
    }


    /// <summary>
    /// Outcome of an action: row counts and the two data ranges to show to the user.
    /// </summary>
    internal sealed class ActionResult {

        public int OriginalRowsCount { get; set; }

        public int ResultRowsCount { get; set; }

        public int EmptyValueRowsCount { get; set; }

        public Microsoft.Office.Interop.Excel.Range DataRange1 { get; set; }

        public Microsoft.Office.Interop.Excel.Range DataRange2 { get; set; }
        
        public ActionResult() {
        }

        /// <summary>
        /// Activates the range's worksheet, then selects the whole table when the range is inside
        /// one, or just the range otherwise; the table COM objects are released after selecting.
        /// </summary>
        private void SelectRange(Microsoft.Office.Interop.Excel.Range ARange) {
            if ((object)ARange != null) {
                adxWorksheetUtils.Activate(ARange.Worksheet);
                if (adxRangeUtils.HasListObject(ARange)) {
                    var listObject = adxRangeUtils.GetListObject(ARange);
                    var range = adxListObjectUtils.Get_Range(listObject);
                    try {
                        range.Select();
                    }
                    finally {
                        adxUtils.ReleaseComObject(range);
                        adxUtils.ReleaseComObject(listObject);
                    }
                }
                else
                    ARange.Select();
            }
        }

        /// <summary>
        /// Selects DataRange2 first and then DataRange1, so the first range's selection is the one
        /// left active when both are set.
        /// </summary>
        public void SelectRanges() {
            SelectRange(DataRange2);
            if ((object)DataRange1 != null)
                adxRangeUtils.RangeSelect(DataRange1);
        }

        /// <summary>
        /// Resets the counts and drops both range references so the object can be reused for
        /// another run.
        /// </summary>
        public void Clear() {
            ResultRowsCount = 0;
            OriginalRowsCount = 0;
            EmptyValueRowsCount = 0;
            DataRange1 = null;
            DataRange2 = null;
        }
    }
}
