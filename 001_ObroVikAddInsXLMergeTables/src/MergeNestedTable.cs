/*
 * Collects lookup rows that matched nothing and appends them below the master table. The master
 * table calls UpdateColumn once per column it fills, copying the unchecked lookup rows' values
 * into an in-memory grid. It then calls SetData once, which drops rows that got no non-null value
 * in a checked column, inserts sheet rows after the selection, writes the grid and copies formats.
 */
using System;
using System.Linq;
using ObroVik.AddIns.Common;
using DevExpress.XtraEditors;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables
{
    class MergeNestedTable
    {
        #region Private.Interface

        /// <summary>
        /// An int value read from the lookup column is written as the error value that
        /// ExcelHelper.CreateCVErr builds from this constant, not as the number.
        /// </summary>
        private const int ErrorValue = -2146826273;

        int statusColumn = -1;
        internal int RowsCount
        {
            get { return rowsCount; }
        }
        /// <summary>
        /// The grid holds rows × master columns with lower bounds of 1. With a status column, its
        /// last column index holds the status text; otherwise statusColumn stays -1.
        /// </summary>
        internal MergeNestedTable(MergeTable master)
        {
            masterTable = master;
            si = master.SheetInfo;
            rowsCount = master.UnmathRowsCount;
            if (rowsCount > 0)
            {
                values = (object[,])Array.CreateInstance(typeof(object), new int[] { rowsCount, master.Columns.Count }, new int[] { 1, 1 });
                statusColumn = Options.Instance.AddStatusColumn ? values.GetLength(1) : -1;
                updateStatus = statusColumn >= 0;
                // An entry becomes 1 once its row receives a non-null value in a checked column,
                // and Normalize keeps only rows marked 1.
                isEmpty = new byte[rowsCount];
                Array.Clear(isEmpty, 0, rowsCount);
            }
        }

        internal void Dispose()
        {
            values = null;
            Utils.ReleaseMemory();
        }

        internal void UpdateColumn(MergeTable lookupTable, int masterID, MergeDataColumn lookupColumn, bool checkBlankCell)
        {
            if (values != null)
            {
                int rowsCount = values.GetLength(0);
                if (rowsCount > 0)
                {
                    masterTable.DataChanged = true;
                }
                object value = null;
                int row = 1;
                // Rows are filled in the order EnumUnchecked yields them, starting at grid row 1.
                // Returning true after rowsCount rows stops the enumeration.
                lookupTable.EnumUnchecked((linkRow, lrow) =>
                {
                    if (row <= rowsCount)
                    {
                        value = lookupColumn.Values[lrow, 1];

                        values[row, masterID] = (value is int) ? ExcelHelper.CreateCVErr(ErrorValue) : value;

                        if (checkBlankCell && value != null) { isEmpty[row - 1] = 1; }

                        if (updateStatus && statusColumn > 0)
                        {
                            values[row, statusColumn] = ObroVik.AddIns.XLMergeTables.Localization.ui.IsNewRow;
                        }
                        row++;
                        return false;
                    }
                    return true;
                });
                // Status text is written only during the first UpdateColumn call, because later
                // calls find updateStatus false.
                updateStatus = false;
            }
        }

        /// <summary>
        /// Compacts the grid to the marked rows. For example, 5 rows with rows 2 and 4 marked give
        /// a 2-row grid; with none marked, values becomes null and SetData inserts nothing; with
        /// all 5 marked, the grid is unchanged.
        /// </summary>
        private void Normalize()
        {
            if (values != null)
            {
                int colsCount = masterTable.Columns.Count;
                int nonZero = isEmpty.Count(item => item == 1);

                if (nonZero < rowsCount)
                {
                    if (nonZero > 0)
                    {
                        object[,] newValues = (object[,])Array.CreateInstance(typeof(object), new int[] { nonZero, colsCount }, new int[] { 1, 1 });
                        int j = 1;
                        for (int i = 1; i <= rowsCount; i++)
                        {
                            if (isEmpty[i - 1] == 1)
                            {
                                for (int c = 1; c <= colsCount; c++)
                                {
                                    newValues[j, c] = values[i, c];
                                }
                                j++;
                            }
                        }
                        values = newValues;
                    }
                    else
                    {
                        values = null;
                    }
                }
            }
        }

        /// <summary>
        /// Must follow every UpdateColumn call, since Normalize drops rows based on the marks those
        /// calls set.
        /// </summary>
        internal void SetData()
        {
            Normalize();

            if (values != null)
            {
                MergeStatistic statistic = ActionProcess.Instance.Statistic;

                int rows = values.GetLength(0);
                int cols = values.GetLength(1);
                // The sheet's available rows shrink, and the added-row statistic grows, by the
                // compacted row count.
                si.AvailableRows -= rows;
                statistic.AddedRows += rows;
                if (rows > 0 && cols > 0)
                {
                    var range = ExcelHelper.InsertRowsAfter(masterTable.Selection, rows, -1, (error) =>
                    {
                        Messages.ShowInformation(error.Message, ObroVik.AddIns.XLMergeTables.Localization.strings.ProductNameShort);
                    });

                    if (range != null)
                    {
                        Excel.Range dataRange = range.Resize[Type.Missing, cols];
                        if (dataRange != null)
                        {
                            dataRange.set_Value(Type.Missing, values);
                            // Formats are copied onto the new rows from the range that GetResize
                            // returns on the selection, then FillBackground is called with
                            // Color.Empty on the new rows.
                            Excel.Range targetRange = ExcelHelper.GetResize(masterTable.Selection, int.MaxValue, -1, 1, cols);
                            if (targetRange != null)
                            {
                                targetRange.Copy();
                                dataRange.PasteSpecial(Excel.XlPasteType.xlPasteFormats);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(targetRange);
                            }
                            ExcelHelper.FillBackground(dataRange, System.Drawing.Color.Empty);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(dataRange);
                        }
                        // Tells the master table that rows were added below it and that no columns
                        // were added.
                        masterTable.UpdateSize((int)rows, 0);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                    }
                }
            }
        }
        #endregion
        #region private
        private object[,] values = null;
        private byte[] isEmpty = null;
        private MergeTable masterTable = null;
        private int rowsCount = 0;
        private SheetInfo si = null;
        private bool updateStatus = false;
        #endregion
    }
}
