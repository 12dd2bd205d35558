/*
 * Wraps one worksheet column of a merge table, plus a key-linked row record used while merging. A
 * column reads its caption from the owner table's HeaderData when it is built. InitData loads its
 * body cells into a 1-based values array, and SetValue changes single cells, optionally recording
 * which ones changed. SetData writes everything back to the sheet. Whether a header exists and how
 * many rows it has are read from the owning MergeTable on each call, so body ranges in InitData
 * and SetData line up only while those settings stay the same. MergeDataRow records hold a string
 * key, a join target and a lazily created list of linked rows, and the comparer orders them by
 * key.
 */
using System;
using ObroVik.AddIns.XLMergeTables.Localization;
using ObroVik.AddIns.Common;
using Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ObroVik.AddIns.XLMergeTables
{
    internal partial class MergeDataColumn
    {
        #region Private
            /// <summary>
            /// Caption from the header row, or the display name when that cell is empty. Name, Text
            /// and ToString return it when the table has a header.
            /// </summary>
            private string text;
            private bool released;
            private MergeTable owner;
            private object[,] values;
            private Range column;
            private string numberFormat;
            /// <summary>
            /// Same shape as values. It holds diffValue at each changed cell and null elsewhere,
            /// and it exists only when InitData was asked to check differences.
            /// </summary>
            private object[,] differences;
            /// <summary>
            /// Incremented on every SetValue call that changes a cell while differences exist, so a
            /// cell changed twice counts twice.
            /// </summary>
            private int diffCount;
            private string name = string.Empty;
            private string displayName = string.Empty;
            private string defaultName = string.Empty;
            private string secondRow = string.Empty;
            private string firstRow = string.Empty;
            /// <summary>
            /// Marker written into differences for each changed cell, so those cells become
            /// constants that SetData can select and colour.
            /// </summary>
            private object diffValue = (object)1;
        #endregion
        #region Internal
            internal int ID { get; private set; }
            internal int RowsCount { get; private set; }
            internal bool IsNew { get; private set; }
            internal bool Hidden { get; private set; }
            internal object[,] Values
            {
                get { return values; }
            }

            /// <summary>
            /// Without a header the caption row is data, so the generated defaultName (Prefix
            /// followed by ID) is used instead of the caption.
            /// </summary>
            internal string Name
            {
                get
                {
                    if (!owner.HasHeader)
                        return defaultName;
                    return text;
                }
            }

            internal string EditName { get; set; }
            internal string Text
            {
                get { return text; }
            }
            /// <summary>
            /// A sample value below the caption: with a header, the first non-empty row after the
            /// header row; without one, the first row itself.
            /// </summary>
            internal string Content
            {
                get
                {
                    if (!owner.HasHeader)
                        return firstRow;
                    return secondRow;
                }
            }

            internal string NumberFormat
            {
                get { return numberFormat; }
            }

            public override string ToString()
            {
                if (!owner.HasHeader)
                    return displayName;
                return text;
            }
        #endregion
            /// <summary>
            /// Example of the A1 display name: FirstColumnID 2 and id 3 give column number 4, which
            /// ExcelHelper.GetColumnLetter turns into a letter. In R1C1 style the sheet column
            /// number is used instead.
            /// </summary>
            internal MergeDataColumn(MergeTable table, Range m_column, int id, XlReferenceStyle refStyle)
            {
                owner = table;
                ID = id;
                IsNew = false;
                released = false;
                int firstColumnID = table.FirstColumnID;

                Hidden = m_column != null ? Convert.ToBoolean(m_column.Hidden) : false;

                if (refStyle == XlReferenceStyle.xlA1)
                    displayName = "Column " + ExcelHelper.GetColumnLetter(firstColumnID + ID - 1);
                else
                    displayName = "Column " + (m_column != null ? m_column.Column.ToString() : ID.ToString());

                defaultName = table.Prefix + ID.ToString();

                // Row of HeaderData that holds the caption: the last header row, or row 1 when
                // there is no header. With HeaderRowsCount 2, text comes from row 2 and secondRow
                // from the first non-empty row after it.
                int headerRowIndex = table.HasHeader ? table.HeaderRowsCount : 1;

                object[,] headers = table.HeaderData;
                if (headers != null)
                {
                    for (var i = 1; i <= headers.GetLength(0); i++)
                    {
                        var value = headers[i, id];
                        if (value != null)
                        {
                            if (i == headerRowIndex)
                                firstRow = text = value.ToString().Trim();
                            if (i > headerRowIndex)
                            {
                                secondRow = value.ToString().Trim();
                                // Stop at the first non-empty row below the caption row.
                                break;
                            }
                        }
                    }
                }
                // An empty caption falls back to the "Column ..." display name.
                if (string.IsNullOrEmpty(text))
                    text = displayName;
                SetColumn(m_column);
            }

            /// <summary>
            /// Creates a column that has no worksheet range yet, so SetColumn must give it one
            /// before SetData writes anything. ID is not set here. Values start as an empty
            /// rowsCount-by-1 array with 1-based bounds, matching arrays read from Excel.
            /// </summary>
            internal MergeDataColumn(MergeTable table, int rowsCount, string caption, int id)
            {
                owner = table;
                text = caption;
                RowsCount = rowsCount;
                IsNew = true;
                released = false;
                values = (object[,])Array.CreateInstance(typeof(object), new int[] { rowsCount, 1 }, new int[] { 1, 1 });
            }
            /// <summary>
            /// Loads the body cells once: nothing happens while values is already filled, so
            /// ReleaseData must run before a reload. With a header, the body starts after
            /// HeaderRowsCount rows. The first body cell's local number format is kept. With
            /// checkDifferences, a blank differences array of the same height is created and the
            /// change count restarts at zero.
            /// </summary>
            internal void InitData(bool checkDifferences = false)
            {
                if (!released && values == null)
                {
                    int rowsOffset = owner.HasHeader ? owner.HeaderRowsCount : 0;

                    ExcelHelper.GetBodyRange(column, rowsOffset,
                        (range) =>
                        {
                            values = ExcelHelper.GetValues(range);
                            ExcelHelper.GetFirstCell(range, (cell) =>
                            {
                                numberFormat = cell.NumberFormatLocal as string;
                                return true;
                            });

                        }
                    
                        );

                    RowsCount = values.GetLength(0);
                    if (checkDifferences)
                    {
                        differences = (object[,])Array.CreateInstance(typeof(object), new int[] { RowsCount, 1 }, new int[] { 1, 1 });
                        diffCount = 0;
                    }
                }
            }

            /// <summary>
            /// Dropping both arrays lets the next InitData read the sheet again.
            /// </summary>
            internal void ReleaseData()
            {
                values = null;
                differences = null;
            }

            /// <summary>
            /// Writes the data, then hands the whole column range to advaction for extra work.
            /// </summary>
            internal void SetData(bool setDifferences, String format, Action<Range> advaction)
            {
                SetData(setDifferences, format);
                if (advaction != null)
                    advaction(column);
            }

            internal void SetData(bool setDifferences, String format)
            {
                if (values != null && column != null)
                {
                    bool hasHeader = owner.HasHeader;
                    // Only a new column needs its caption written. It goes into row
                    // HeaderRowsCount, the last header row.
                    if (hasHeader && IsNew)
                        ExcelHelper.GetCell(column, owner.HeaderRowsCount,
                            (cell) => 
                            {
                                cell.set_Value(Missing.Value, Text);
                            }
                        );

                    int rowsOffset = owner.HasHeader ? owner.HeaderRowsCount : 0;

                    ExcelHelper.GetBodyRange(column, rowsOffset,
                      (range) =>
                      {
                          // Writes only when difference tracking is off or something changed, so a
                          // tracked column without changes leaves the sheet untouched.
                          if (diffCount > 0 || differences == null)
                          {
                              if (setDifferences && differences != null && diffCount > 0)
                              {
                                  // The change markers are written first and their constant cells
                                  // are coloured. The real values written below then replace the
                                  // markers but keep the fill, which leaves changed cells
                                  // highlighted.
                                  ExcelHelper.ClearContent(range);
                                  ExcelHelper.SetValues(range, differences);
                                  ExcelHelper.GetSpecialCells(range, XlCellType.xlCellTypeConstants,
                                      diffRange =>
                                      {
                                          ExcelHelper.FillBackground(diffRange, Options.Instance.UpdatedValuesColor);
                                      }
                                  );
                              }

                              // The format is set before the values so they are shown with it.
                              // Only new columns get a format.
                              if (!String.IsNullOrEmpty(format) && IsNew)
                                  ExcelHelper.SetNumberFormat(range, format);
                              owner.DataChanged = true;
                              ExcelHelper.SetValues(range, values);
                              if (IsNew)
                                  column.AutoFit();
                          }
                      }
                  );
                }
            }

            /// <summary>
            /// Replaces one cell in values and reports whether it changed, using Equals, or for a
            /// null old value, whether the new value is null. While differences exist, a change
            /// marks the cell, bumps diffCount and flags the owner's data as changed. An Int32
            /// value is not stored as is but replaced by an error value that
            /// ExcelHelper.CreateCVErr builds from a fixed code. Values must be loaded and row and
            /// col must be within its 1-based bounds.
            /// </summary>
            internal bool SetValue(int row, int col, object value)
            {
                var before = values[row, col];
                bool isEqual = before != null ? before.Equals(value) : value == null;
                if (differences != null && !isEqual)
                {
                    owner.DataChanged = true;
                    differences[row, col] = diffValue;
                    diffCount++;
                }
                if (value is Int32)
                    values[row, col] = ExcelHelper.CreateCVErr((int)-2146826273);
                else
                    values[row, col] = value;

                return !isEqual;
            }
            /// <summary>
            /// Gives getData either the first body cell (row HeaderRowsCount + 1 with a header, row
            /// 1 without) or the whole body range. A null getData is skipped.
            /// </summary>
            internal void GetDataRange(Action<Range> getData, bool firstCell = false)
            {
                int rowsOffset = owner.HasHeader ? owner.HeaderRowsCount : 0;
                if (firstCell)
                    ExcelHelper.GetCell(column, rowsOffset + 1, cell =>
                        {
                            if (getData != null)
                                getData(cell);
                        });
                else
                    ExcelHelper.GetBodyRange(column, rowsOffset, range =>
                    {
                        if (getData != null)
                            getData(range);
                    });
            }
            /// <summary>
            /// Stores the Range returned by a zero-row Offset of m_column, which covers the same
            /// cells. Dispose releases this stored reference.
            /// </summary>
            internal void SetColumn(Range m_column)
            {
                column = m_column.get_Offset(0, Missing.Value);
            }
            /// <summary>
            /// Releases the COM reference to the stored column range and drops the loaded values.
            /// </summary>
            internal void Dispose()
            {
                if (column != null)
                    Marshal.ReleaseComObject(column);
                values = null;
            }
     }

    /// <summary>
    /// Orders rows by Key with string.Compare, which is culture-sensitive and sorts a null key
    /// before any other.
    /// </summary>
    internal class MergeDataRowComparer : IComparer<MergeDataRow>
    {
        public int Compare(MergeDataRow x, MergeDataRow y)
        {
            return string.Compare(x.Key, y.Key);
        }
    }

    /// <summary>
    /// Row record for merging. ID is used as a 1-based row index into column values, JoinID names
    /// the linked row in the other table and starts at -1, and Next collects further linked rows.
    /// </summary>
    internal class MergeDataRow {
        private List<MergeDataRow> next;
        internal string Key { get; set; }
        internal int ID { get; private set; }
        internal int JoinID { get; set;}

        internal DataRowState State { get; set; }
        internal List<MergeDataRow> Next {
            get { return next; }
        }

        private MergeDataRow(int id)
        {
            ID = id;
            State = DataRowState.None;
            JoinID = -1;
            Key = null;
        }
        /// <summary>
        /// Key is computed once here from getIKey, and State is left at its default.
        /// </summary>
        internal MergeDataRow(int id, Func<string> getIKey) {
            ID = id;
            JoinID = -1;
            Key = getIKey();
        }
        /// <summary>
        /// The list is created on the first link, so Next stays null for a row that has none.
        /// </summary>
        internal void AddNext(MergeDataRow linkRow)
        {
            if (next == null)
                next = new List<MergeDataRow>();
            next.Add(linkRow);
        }
        /// <summary>
        /// Calls getNext for each linked row in the order they were added, and does nothing when
        /// there are none.
        /// </summary>
        internal void EnumNext(Action<MergeDataRow> getNext)
        {
            if (next != null)
                next.ForEach(item => { getNext(item); });
        }
    }
}
