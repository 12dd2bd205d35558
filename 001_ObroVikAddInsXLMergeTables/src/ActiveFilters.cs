namespace ObroVik.AddIns.XLMergeTables
{
  #region ActiveFilters
  using System;
  using System.Collections.Generic;
  using Microsoft.Office.Interop.Excel;


  /// <summary>
  /// Captures the sheet AutoFilter that overlaps the table selection, can clear it and reapply it,
  /// and records which selection rows are visible.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class ActiveFilters
  {
    #region Fields
    private SheetInfo sheetInfo = null;

    private MergeTable owner = null;
    private List<ActiveRangeFilter> items = null;

    byte[] filterRows = null;
    int filterLength = 0;
    int visibleRows = 0;

    #endregion Fields
    #region Properties
    internal int VisibleRows { get { return visibleRows; } }
    #endregion Properties
    #region Methods
    internal ActiveFilters(MergeTable table)
    {
      owner = table;
      sheetInfo = owner.SheetInfo;
      _Worksheet sheet = sheetInfo.WorkSheet;
      // Screen updating is off while filters are read and is turned back on in the finally block.
      ActionProcess.Instance.ExcelApp.ScreenUpdating = false;
      items = new List<ActiveRangeFilter>();
      try
      {
        if (items.Count <= 0)
        {
          try
          {
            AutoFilter tmp = sheet.AutoFilter;
            if (tmp != null)
            {
              // Passing false means the range is not selected. getIntersectedFilter releases
              // tmp.Range itself.
              ActiveRangeFilter item = getIntersectedFilter(tmp.Range, false);
              if (item != null)
              {
                items.Add(item);
              }
              System.Runtime.InteropServices.Marshal.ReleaseComObject(tmp);
            }
          }
          catch { }
        }
      }
      finally
      {
        ActionProcess.Instance.ExcelApp.ScreenUpdating = true;
      }
    }

    internal void Dispose()
    {
      if (items != null)
      {
        foreach (ActiveRangeFilter item in items)
        {
          item.Dispose();
        }
      }
    }

    // see
    // http://msdn.microsoft.com/en-us/library/microsoft.office.interop.excel.range.specialcells Metod
    internal void InitFilter()
    {
      // Builds a map of visible rows for the selection. A map is made only when the first visible
      // area is shorter than the selection or there are several areas. Otherwise every row is
      // visible.
      ExcelHelper.GetSpecialCells(owner.Selection, XlCellType.xlCellTypeVisible, (vcells) =>
      {
        ExcelHelper.GetMetric(owner.Selection, (row, col, rowCount, colCount) =>
        {
          Areas areas = vcells.Areas;
          if (areas != null)
          {
            ExcelHelper.EnumAreas(areas, (area, index) =>
            {
              bool result = true;
              ExcelHelper.GetMetric(area, (arow, acol, arowCount, acolCount) =>
              {
                if (filterRows == null && index == 1)
                {
                  if (areas.Count > 1 || rowCount > arowCount)
                  {
                    filterRows = new byte[filterLength = rowCount];
                  }
                }
                if (filterRows != null)
                {
                  // Converts the area's sheet row to a 0-based index in the selection. For a
                  // selection starting at row 5, an area at row 8 with 2 rows marks indexes 3 and
                  // 4.
                  int fr_offset = arow - row;
                  for (int k = 0; k < arowCount; k++)
                  {
                    filterRows[k + fr_offset] = 1;
                    visibleRows++;
                  }
                }
                else result = false;
              });
              return result;
            });
            if (filterRows == null)
              visibleRows = rowCount;
          }

          System.Runtime.InteropServices.Marshal.ReleaseComObject(areas);
        });
      });
    }

    /// <summary>
    /// Clears the saved criteria so that all rows show. Collapse reapplies them.
    /// </summary>
    internal void Expand()
    {
      if (items != null)
      {
        foreach (var item in items)
        {
          item.Set(false);
        }
      }
    }

    internal void Collapse()
    {
      if (items != null)
      {
        foreach (var item in items)
        {
          item.Set(true);
        }
      }
    }

    /// <summary>
    /// rowID is 1-based and counted after the header rows. With 1 header row, rowID 1 reads map
    /// index 1. Rows outside the map, and all rows when there is no map, are enabled.
    /// </summary>
    internal bool EnableRow(int rowID, int headerRows)
    {
      if (headerRows>0)
      {		
        rowID += headerRows;						
      }

      return filterLength <= 0 || rowID > filterLength  || rowID <= 0 ? true : filterRows[rowID-1] > 0;
    }

    /// <summary>
    /// Always releases the passed range, so callers must not use it afterwards. Returns null when
    /// the range does not overlap the selection.
    /// </summary>
    private ActiveRangeFilter getIntersectedFilter(Range range, bool needSelect = true)
    {
      ActiveRangeFilter result = null;
      if (range != null)
      {
        if (ExcelHelper.IsIntersected(range, owner.Selection))
        {
          if (needSelect)
          {
            range.Select();
          }
          result = new ActiveRangeFilter(sheetInfo.WorkSheet, range);
        }
        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
      }
      return result;
    }

    #endregion Methods
  }
  #endregion ActiveFilters

  #region ActiveRangeFilter
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class ActiveRangeFilter
  {
    #region Fields
    private Range range;
    private List<ActiveColumnFilter> filters = null;
    #endregion Fields
    #region Methods
    internal ActiveRangeFilter(_Worksheet sheet, Range filterRange)
    {
      var app = ActionProcess.Instance.ExcelApp;
      // The range is looked up again by its local address so this object holds its own reference,
      // independent of the filter range the caller releases.
      this.range = ExcelHelper.GetRangeByAddress(
        app, sheet, ObroVik.AddIns.XL.adxRangeUtils.GetLocalAddress(filterRange), null);

      filters = new List<ActiveColumnFilter>();
      ExcelHelper.EnumFilters(
        sheet, (f, id) =>
      {
        // The id is later passed as the AutoFilter field number.
        filters.Add(new ActiveColumnFilter(f, id));
      });
    }
    internal void Set(bool apply)
    {
      filters.ForEach((f) => { f.Set(range, apply); });
    }
    internal void Dispose()
    {
      if (range != null)
      {
        System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
      }
      range = null;
    }
    #endregion Methods
  }
  #endregion ActiveRangeFilter

  #region ActiveColumnFilter
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class ActiveColumnFilter
  {
    #region Properties
    internal int ID { get; private set; }
    internal bool Active { get; private set; }
    internal bool On { get; private set; }
    internal object Criteria1 { get; private set; }
    internal object Criteria2 { get; private set; }
    internal XlAutoFilterOperator Operator { get; private set; }
    #endregion Properties
    #region Methods
    /// <summary>
    /// Snapshot of one column's criteria. Only filters that were on are cleared or reapplied.
    /// </summary>
    internal ActiveColumnFilter(Filter filter, int id)
    {
      this.ID = id;
      this.On = filter.On;

      this.Criteria1 = System.Type.Missing;
      this.Criteria2 = System.Type.Missing;

      if (this.Active = this.On)
      {
        // An operator of 0 is treated as unset and replaced with xlAnd.
        this.Operator = XlAutoFilterOperator.xlAnd;
        if (filter.Operator != 0)
          this.Operator = filter.Operator;

        try
        {
          // Cell-color filters expose Criteria1 as an Interior. Its color value is stored so it
          // can be passed back to AutoFilter.
          if (Operator == XlAutoFilterOperator.xlFilterCellColor)
          {
            Interior interior = filter.Criteria1 as Interior;
            if (interior != null)
            {
              Criteria1 = interior.Color;
            }
          }
          else
          {
            Criteria1 = filter.Criteria1;
          }
        }
        catch (Exception)
        {
          this.Criteria1 = System.Type.Missing;
        }

        try
        {
          Criteria2 = filter.Criteria2;
        }
        catch (Exception)
        {
          this.Criteria2 = System.Type.Missing;
        }
      }
    }

    internal void Set(Range range, bool apply)
    {
      if (Active)
      {
        // Passing only the field number with no criteria shows all rows for that column.
        if (apply)
          range.AutoFilter(ID, Criteria1, Operator, Criteria2, System.Type.Missing);
        else
          range.AutoFilter(ID, System.Type.Missing, XlAutoFilterOperator.xlAnd, System.Type.Missing, System.Type.Missing);
      }
    }
    #endregion Methods
  }
  #endregion ActiveColumnFilter
}
