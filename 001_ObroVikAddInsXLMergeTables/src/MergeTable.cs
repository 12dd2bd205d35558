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
    internal partial class MergeTable
    {
        #region Fields
        private Excel.Range selection;
        private Excel.Range headerRange;
        #endregion

        #region Accessors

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

        #endregion

        #region Fields
        #endregion

        #region Activate
        #endregion

        #region GetData
        //Check the selected range and build a list of MergeDatacolumns
        //Fill the resulting members

        #endregion

        #region InitSelection
        #endregion

        #region ToggleFilter
        #endregion

        #region ReleaseColumns
        #endregion

        #region PrepareData
        #endregion

        #region Join
        #endregion

        #region cleanSearchIndex
        #endregion

        #region Update

        #endregion

        #region UpdateSheetInfo
        #endregion

        #region EnumUnchecked
        //Enumerator of all unchecked rows.

        #endregion

        #region EnumColumn
        #endregion

        #region EnumDuplicates
        #endregion

        #region CheckOutsideData
        #endregion

        #region CheckHiddenRows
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
		#endregion

        #region GetKey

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
