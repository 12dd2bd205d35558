/*
 * Captures a worksheet's filter state: the constructor resolves the given range again by its local
 * address on the sheet, then records one ActiveColumnFilter for each filter that
 * ExcelHelper.EnumFilters reports.
 */
namespace ObroVik.AddIns.XLMergeTables
{
  #region ActiveFilters
  using System;
  using System.Collections.Generic;
  using Microsoft.Office.Interop.Excel;

  #endregion ActiveFilters

  #region ActiveRangeFilter
  [System.Runtime.InteropServices.ComVisible(false)]
  internal partial class ActiveRangeFilter
  {
    #region Fields
    private Range range;
    #endregion Fields
    #region Methods
    internal ActiveRangeFilter(_Worksheet sheet, Range filterRange)
    {
      var app = ActionProcess.Instance.ExcelApp;
      this.range = ExcelHelper.GetRangeByAddress(
        app, sheet, ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(filterRange), null);

      // The list is rebuilt fresh on every construction, in the order the sheet's filters are
      // enumerated.
      filters = new List<ActiveColumnFilter>();
      ExcelHelper.EnumFilters(
        sheet, (f, id) =>
      {
        filters.Add(new ActiveColumnFilter(f, id));
      });
    }
    #endregion Methods
  }
  #endregion ActiveRangeFilter

  #region ActiveColumnFilter
  #endregion ActiveColumnFilter
}
