/*
 * Holds the selection and header range COM references for a merge table, and trims cell text so it
 * can serve as a key. The HeaderRange setter releases the range it replaces, so a caller must not
 * keep using a range after assigning a different one.
 */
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
                // Assigning the same reference again does nothing, so a range still in use is not
                // released by mistake. Assigning null releases the current range.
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


        #endregion

        #region doSelectionChanged
        #endregion

        #region CreateIndex
		#endregion

        #region GetKey

        private string trimWhiteSpace(object text)
        {
            // Null becomes an empty string. Otherwise spaces, tabs, vertical tabs, newlines and
            // apostrophes are removed from both ends, so "  'A1\n" gives "A1".
            return text != null ? text.ToString().Trim(new[] { ' ', '\t', '\v', '\n', '\v', '\'' }) : String.Empty;
        }
        #endregion

        #region FillColumns

        #endregion
    }
}
