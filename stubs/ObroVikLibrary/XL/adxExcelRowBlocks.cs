// Stand-in for the maker's library row blocks (ObroVik.AddIns.Common.XL.adxExcelRowBlocks): a range
// cut into consecutive blocks of at most a given number of rows, so that long tables are worked
// on block by block.
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
    public class adxExcelRowBlocks
    {
        private readonly List<Excel.Range> blocks = new List<Excel.Range>();

        public adxExcelRowBlocks(Excel.Range range, int maxRowsCount)
        {
            if (range == null || maxRowsCount < 1)
                return;
            foreach (Excel.Range area in range.Areas)
            {
                int rows = area.Rows.Count;
                int columns = area.Columns.Count;
                for (int first = 1; first <= rows; first += maxRowsCount)
                {
                    Excel.Range start = area.Cells[first, 1] as Excel.Range;
                    blocks.Add(start.get_Resize(Math.Min(maxRowsCount, rows - first + 1), columns));
                }
            }
        }

        public int Count
        {
            get { return blocks.Count; }
        }

        /// <summary>The first block's index: 1.</summary>
        public int LowerBound
        {
            get { return 1; }
        }

        /// <summary>The last block's index (0 when there is no block).</summary>
        public int UpperBound
        {
            get { return blocks.Count; }
        }

        public Excel.Range this[int index]
        {
            get { return blocks[index - 1]; }
        }
    }
}
