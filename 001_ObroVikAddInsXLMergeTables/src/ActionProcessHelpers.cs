/*
 * Holds the helpers for merging a lookup table into a master table. MergeSettings builds three
 * lists of column pairings (match, update, append) from the owning ActionProcess's tables, each
 * only on first read. It keeps the lists consistent whenever an item's lookup column changes,
 * because SetLookup reports back through ItemLookupChanged. MergeSettingsItems chains its checked
 * items into a MergeExpression, and ProgressEvent splits one progress bar among nested steps.
 * ActiveFilters records the sheet's AutoFilter over the selection so it can be lifted and
 * restored, maps which selection rows are visible, and MergeStatistic reports the resulting
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Templates;
using System.Runtime.InteropServices;

using ObroVik.AddIns.XLMergeTables.Localization;
using ObroVik.AddIns.XLMergeTables.Wizard;

namespace ObroVik.AddIns.XLMergeTables
{
    #region MergeSettings
    /// <summary>
    /// Builds its three pairing lists on first read. The update and append lists start from
    /// whatever match list exists at that moment, so MatchingItems should be built first. Setting a
    /// list to null makes the next read rebuild it.
    /// </summary>
    class MergeSettings
    {
        /// <summary>
        /// Supplies MasterTable and LookupTable, whose Columns fill the two column caches.
        /// </summary>
        private ActionProcess owner;

        /// <summary>
        /// Column caches filled on first read from the owner's tables; each stays null while its
        /// table is null.
        /// </summary>
        private List<MergeDataColumn> masterFields = null;
        private List<MergeDataColumn> lookupFields = null;

        /// <summary>
        /// Null means not yet built; ItemLookupChanged only edits lists that already exist.
        /// </summary>
        private MergeSettingsItems matchingItems = null;
        private MergeSettingsItems updatingItems = null;
        private MergeSettingsItems addItems = null;

        internal MergeSettingsItems MatchingItems
        {
            get
            {
                if (matchingItems == null)
                {
                    // Clearing both column caches makes them reread from the current tables, so a
                    // rebuilt match list reflects the tables chosen now.
                    MasterFields = null;
                    LookupFields = null;

                    matchingItems = new MergeSettingsItems();
                    // Each visible master column gets a Match item with no lookup. PreLookup holds
                    // the same-named lookup column only as a suggestion, e.g. master 'ID' is
                    // pre-paired with lookup 'id'.
                    if (MasterFields != null)
                        MasterFields.ForEach(delegate(MergeDataColumn field)
                        {
                            if (!field.Hidden)
                            {
                                MergeDataColumn lookup = null;
                                MergeDataColumn preLookup = GetLookupfield(field.Name);

                                MatchSettingsItem item = new MatchSettingsItem(this, field, lookup) { PreLookup = preLookup };
                                matchingItems.Add(item);
                            }
                        });
                }
                return matchingItems;
            }
            set
            {
                matchingItems = value;
            }
        }

        internal MergeSettingsItems UpdatingItems
        {
            get
            {
                if (updatingItems == null)
                {
                    updatingItems = new MergeSettingsItems();
                    // Reading MatchingItems builds it if needed. Every match item still without a
                    // lookup becomes an Update item for the same master column, again with only a
                    // name-based PreLookup.
                    MatchingItems.ForEach(delegate(MergeSettingsItem item)
                    {
                        if (item.Lookup == null)
                        {
                            MergeDataColumn preLookup = GetLookupfield(item.Master.Name);
                            UpdateSettingsItem newitem = new UpdateSettingsItem(this, item.Master, null) { PreLookup = preLookup };
                            updatingItems.Add(newitem);
                        }
                    });
                }
                return updatingItems;
            }
            set
            {
                updatingItems = value;
            }
        }

        internal MergeSettingsItems AddItems
        {
            get
            {
                if (addItems == null)
                {
                    // Starts from all visible lookup columns, drops those already used as a match
                    // lookup, then skips those claimed by an update item. Each remaining column
                    // becomes an Append item with no master.
                    List<MergeDataColumn> fields = new List<MergeDataColumn>();

                    LookupFields.ForEach(delegate(MergeDataColumn field)
                    {
                        if (!field.Hidden)
                            fields.Add(field);
                    });

                    // Reads the backing fields directly so this getter never triggers building the
                    // other lists; a list not yet built removes nothing.
                    if (matchingItems != null)
                    {
                        matchingItems.ForEach(delegate(MergeSettingsItem item)
                        {
                            if (item.Lookup != null)
                                fields.Remove(item.Lookup);
                        });
                    }

                    addItems = new MergeSettingsItems();
                    fields.ForEach(delegate(MergeDataColumn field)
                    {
                        MergeSettingsItem item = null;
                        if (updatingItems != null)
                            item = updatingItems.FirstOrDefault(i => i.Lookup == field);

                        if (item == null)
                        {
                            // item is always null at this point, so the lookup is the field
                            // itself. Append items are checked only once they get a master, so new
                            // ones start unchecked.
                            MergeSettingsItem newitem = new AppendSettingsItem(this, null, item == null ? field : null) { PreLookup = field };
                            addItems.Add(newitem);
                        }
                    });
                }
                return addItems;
            }
            set
            {
                addItems = value;
            }
        }

        internal List<MergeDataColumn> LookupFields
        {
            get
            {
                // Cached on the first non-null read; MatchingItems clears the cache to pick up a
                // changed table.
                if (lookupFields == null && owner.LookupTable != null)
                    lookupFields = owner.LookupTable.Columns;
                return lookupFields;
            }
            private set
            {
                lookupFields = value;
            }
        }

        internal List<MergeDataColumn> MasterFields
        {
            get
            {
                if (masterFields == null && owner.MasterTable != null)
                    masterFields = owner.MasterTable.Columns;
                return masterFields;
            }
            private set
            {
                masterFields = value;
            }
        }

        internal MergeSettings(ActionProcess ap)
        {
            owner = ap;
        }

        /// <summary>
        /// Fills PreLookup only for items that lack one, leaving existing suggestions untouched,
        /// and builds the match list if needed.
        /// </summary>
        internal void UpdateMatchItems()
        {
            MergeSettingsItems items = MatchingItems;
            foreach (MergeSettingsItem item in items)
            {
                if (item.Master != null && item.PreLookup == null)
                    item.PreLookup = GetLookupfield(item.Master.Name);
            }
        }

        /// <summary>
        /// True when some lookup column, hidden ones included, is not the Lookup of any match item.
        /// Before the match list is built it reports false rather than building it.
        /// </summary>
        internal bool UnmatchingExists()
        {
            bool unmatching = false;
            if (matchingItems != null)
            {
                foreach (MergeDataColumn lookup in LookupFields)
                    if (MatchingItems.FirstOrDefault(item => item.Lookup != null && item.Lookup == lookup) == null)
                    {
                        unmatching = true;
                        break;
                    }
            }
            return unmatching;
        }

        /// <summary>
        /// Case-insensitive name search among visible lookup columns. Only the candidate's name is
        /// trimmed, so lookup 'Price ' matches 'PRICE', but 'PRICE ' matches nothing. Returns null
        /// when no lookup table is loaded or nothing matches.
        /// </summary>
        internal MergeDataColumn GetLookupfield(string fieldName)
        {
            string name = fieldName == null ? fieldName : fieldName.ToLower();
            if (LookupFields != null)
                return LookupFields.FirstOrDefault(field =>
                {
                    if (field.Hidden)
                        return false;

                    string fname = field.Name == null ? fieldName : field.Name.ToLower();
                    return fname.Trim() == name;
                });
            return null;
        }

        /// <summary>
        /// Rebalances the lists after item's lookup moved from exLookup to item.Lookup. A freed
        /// lookup column returns to the append list unless an update item still uses it, and a
        /// newly taken column leaves the append list.
        /// </summary>
        internal void ItemLookupChanged(MergeSettingsItem item, MergeDataColumn exLookup)
        {
            switch (item.Action)
            {
                case MergeSettingsItemAction.Match:
                    {
                        // The column released by this match item becomes appendable again, unless
                        // an update item uses it or it is already listed.
                        if ((exLookup != null) && (addItems != null))
                        {
                            MergeSettingsItem updItem = null;
                            if (updatingItems != null)
                                updItem = updatingItems.FirstOrDefault(u => u.Lookup == exLookup);

                            if (updItem == null)
                            {
                                var addItem = addItems.FirstOrDefault(l => l.Lookup == exLookup);
                                if (addItem == null)
                                    addItems.Add(new AppendSettingsItem(this, null, exLookup));
                            }
                        }

                        // A match item without a lookup leaves its master column free for an
                        // update item, so one is created for it if missing.
                        if (item.Lookup == null)
                        {
                            if (updatingItems != null)
                            {
                                var updItem = updatingItems.FirstOrDefault(u => u.Master == item.Master);
                                if (updItem == null)
                                {
                                    UpdateSettingsItem newItem = new UpdateSettingsItem(this, item.Master, null);
                                    if (newItem.Master != null)
                                        newItem.PreLookup = GetLookupfield(newItem.Master.Name);
                                    updatingItems.Add(newItem);
                                }
                            }
                        }
                        else
                        {
                            // Once matched, the master no longer needs an update item, and no
                            // update item may keep the same lookup. Clearing those lookups goes
                            // through SetLookup, whose Update branch can re-add the column to the
                            // append list. The DeleteItem below runs afterwards and removes it
                            // again, so this order must stay.
                            if (updatingItems != null)
                            {
                                DeleteItem(ref updatingItems, u => u.Master == item.Master);
                                updatingItems.ForEach(u => { if (u.Lookup == item.Lookup) u.SetLookup(null); });
                            }

                            if (addItems != null)
                                DeleteItem(ref addItems, l => l.Lookup == item.Lookup);
                        }
                    }
                    break;
                case MergeSettingsItemAction.Update:
                    {
                        // Same release rule as the Match branch, then the column this update item
                        // now uses is removed from the append list. Nothing changes when the
                        // append list was never built.
                        if (addItems != null)
                        {
                            if (exLookup != null)
                            {
                                MergeSettingsItem updItem = null;
                                if (updatingItems != null)
                                    updItem = updatingItems.FirstOrDefault(u => u.Lookup == exLookup);

                                if (updItem == null)
                                {
                                    var addItem = addItems.FirstOrDefault(l => l.Lookup == exLookup);
                                    if (addItem == null)
                                        addItems.Add(new AppendSettingsItem(this, null, exLookup));
                                }
                            }
                            if (item.Lookup != null)
                                DeleteItem(ref addItems, l => l.Lookup == item.Lookup);
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Builds a filtered copy and replaces the caller's field through ref, so a list reference
        /// obtained earlier still holds the removed items.
        /// </summary>
        private void DeleteItem(ref MergeSettingsItems items, Func<MergeSettingsItem, bool> match)
        {
            MergeSettingsItems newItems = new MergeSettingsItems();
            items.ForEach(delegate(MergeSettingsItem item)
            {
                if (!match(item))
                    newItems.Add(item);
            });
            items = newItems;
        }
    }
    #endregion MergeSettings

    #region MergeSettingsItem
    /// <summary>
    /// One row of a pairing list: Master is the master-table column, Lookup the chosen lookup
    /// column, PreLookup a name-based suggestion. action is set by each subclass constructor.
    /// </summary>
    class MergeSettingsItem
    {
        protected MergeSettings owner;
        protected MergeSettingsItemAction action;

        internal MergeDataColumn Master
        {
            get;
            private set;
        }
        internal MergeDataColumn Lookup
        {
            get;
            private set;
        }
        internal MergeDataColumn PreLookup
        {
            get;
            set;
        }
        internal MergeSettingsItemAction Action
        {
            get
            {
                return action;
            }
        }
        /// <summary>
        /// Match and Update items count as chosen once a lookup is set; Append items override this.
        /// </summary>
        internal virtual bool Checked
        {
            get
            {
                return Lookup != null;
            }
        }

        internal MergeSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
	    {
            owner = mOwner;
            Master = masterField;
            Lookup = lookupField;
	    }

        /// <summary>
        /// Null or empty clears the lookup. Otherwise the name is resolved through the owner, so an
        /// unknown or hidden name also yields null. The owner is then told the previous column so
        /// it can rebalance its lists.
        /// </summary>
        internal void SetLookup(string fieldName)
        {
            MergeDataColumn exLookup = Lookup;
            if (string.IsNullOrEmpty(fieldName))
                Lookup = null;
            else
                Lookup = owner.GetLookupfield(fieldName);
            owner.ItemLookupChanged(this, exLookup);
        }

        /// <summary>
        /// Unlike SetLookup, this does not notify the owner, so the lists are not adjusted.
        /// </summary>
        internal void SetMaster(MergeDataColumn dataColumn)
        {
            Master = dataColumn;
        }

        /// <summary>
        /// Compares names ignoring case but not surrounding spaces, and needs both Master and
        /// PreLookup to be set.
        /// </summary>
        internal bool Matching()
        {
            return Master != null && PreLookup != null && Master.Name.ToLower() == PreLookup.Name.ToLower();
        }

        /// <summary>
        /// Master text is empty for append items; a missing lookup shows the localized none value.
        /// </summary>
        public override string ToString()
        {
            string lookupText = Lookup != null ? Lookup.ToString() : ui.NoneColumnValue;
            string masterText = Master != null ? Master.ToString() : string.Empty;
	        return masterText + " - " + lookupText;
        }
    }
    #endregion MergeSettingsItem

    #region MatchSettingsItem
    /// <summary>
    /// Fixes Action to Match; MergeSettings creates one per visible master column.
    /// </summary>
    class MatchSettingsItem : MergeSettingsItem
    {
        internal MatchSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
            : base(mOwner, masterField, lookupField)
        {
            action = MergeSettingsItemAction.Match;
        }
    }
    #endregion MatchSettingsItem

    #region UpdateSettingsItem
    /// <summary>
    /// Fixes Action to Update; MergeSettings creates these for master columns left without a match
    /// lookup.
    /// </summary>
    class UpdateSettingsItem : MergeSettingsItem
    {
        internal UpdateSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
            : base(mOwner, masterField, lookupField)
        {
            action = MergeSettingsItemAction.Update;
        }
    }
    #endregion UpdateSettingsItem

    #region AppendSettingsItem
    /// <summary>
    /// Fixes Action to Append; created with only a lookup column, it counts as checked once
    /// SetMaster gives it a master.
    /// </summary>
    class AppendSettingsItem : MergeSettingsItem
    {
        internal AppendSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
            : base(mOwner, masterField, lookupField)
        {
            action = MergeSettingsItemAction.Append;
        }

        internal override bool Checked
        {
            get
            {
                return Master != null;
            }
        }
    }
    #endregion AppendSettingsItem

    #region MergeSettingsItems
    /// <summary>
    /// Expression is built once from the checked items, in list order, as a chain linked through
    /// Next. Later edits to the list are not reflected. A list with no checked items returns null
    /// and is rescanned on every read.
    /// </summary>
    class MergeSettingsItems : List<MergeSettingsItem>
    {
        private MergeExpression expression = null;

        internal MergeExpression Expression
        {
            get
            {
                MergeExpression last = null;
                if (expression == null)
                {
                    // last tracks the tail, so each checked item is appended after the previous
                    // one.
                    foreach (MergeSettingsItem item in this)
                        if (item.Checked)
                        {
                            if (expression == null)
                                last = expression = new MergeExpression(item.Master, item.Lookup);
                            else
                                last = last.Next = new MergeExpression(item.Master, item.Lookup);
                        }
                }
                return expression;
            }
        }
    }
    #endregion MergeSettingsItems

    #region Lookup Field View
    /// <summary>
    /// Shows the lookup column text whenever Lookup is set and the localized select-column prompt
    /// otherwise; the header options do not change the result.
    /// </summary>
    class LookupFieldView
    {
        private MergeSettingsItem owner;

        internal LookupFieldView(MergeSettingsItem item)
        {
            owner = item;
        }

        public override string ToString()
        {
            if ((Options.Instance.MasterTableHasHeader && Options.Instance.LookupTableHasHeader) || owner.Lookup != null)
                if (owner.Lookup != null)
                    return owner.Lookup.ToString();

            return ui.SelectColumn;
        }
    }
    #endregion Lookup Field View

    #region Master Field View
    /// <summary>
    /// Append items prefer the master's EditName when it is set. An item without a master yields
    /// null.
    /// </summary>
    class MasterFieldView
    {
        private MergeSettingsItem owner;

        internal MasterFieldView(MergeSettingsItem item)
        {
            owner = item;
        }

        public override string ToString()
        {
            if (owner.Master != null)
                if (owner.Action == MergeSettingsItemAction.Append)
                {
                    string name = owner.Master.EditName;
                    return name == null ? owner.Master.ToString() : name;
                }
                else
                    return owner.Master.ToString();

            return null;
        }
    }
    #endregion Master Field View

    #region Progress Event
    /// <summary>
    /// A root event wraps the progress arguments. Children forward text, cancel checks and
    /// increments to their parent, so every update lands on the root position. Example with a root
    /// maximum of 1000: UpdateCount = 4 gives step 250. GetChild then yields a child with maximum
    /// 250, and UpdateCount = 10 on it makes each child UpdateValue add 25 to the root.
    /// </summary>
    class ProgressEvent
    {
        private ProgressValueArgs pe;

        private ProgressEvent owner;
        private double position = 0;
        private double step = 0;
        /// <summary>
        /// The root's maximum comes from Consts; a child's maximum is its parent's step.
        /// </summary>
        private int maxValue = Consts.ProgressMaxValue;


        internal ProgressEvent(ProgressValueArgs e)
        {
            pe = e;
            owner = null;
            e.MaxValue = maxValue;
        }

        /// <summary>
        /// step starts at the whole share, so a child without UpdateCount advances by its full
        /// share on one UpdateValue.
        /// </summary>
        internal ProgressEvent(ProgressEvent owner, int maxValue)
        {
            this.owner = owner;
            this.maxValue = maxValue;
            this.step = maxValue;
        }

        internal int UpdateCount
        {
            set
            {
                // Divides the share into equal increments, one per expected UpdateValue call.
                step = (double)maxValue / (double)value;
            }
        }

        internal bool Cancel
        {
            get
            {
                return owner == null ? pe.Cancel : owner.Cancel;
            }
        }

        internal void UpdateText(string text)
        {
            if (owner != null)
                owner.UpdateText(text);
            else
                pe.Text = text;
        }

        internal void UpdateValue()
        {
            UpdateValue(step);
        }

        private void UpdateValue(double value)
        {
            if (owner != null)
                owner.UpdateValue(value);
            else
            {
                // Stops adding once the position reaches the maximum, though the last add can pass
                // it by up to one step; the rounded position is reported on each call.
                if (position < maxValue)
                    position += value;
                pe.UpdatePosition((int)Math.Round(position));
            }
        }

        internal ProgressEvent GetChild()
        {
            // The child's share is this event's current step, rounded to whole units.
            return new ProgressEvent(this, (int)Math.Round(step));
        }
    }
    #endregion Progress Event

    #region Active Filters
    /// <summary>
    /// Captures the worksheet AutoFilter that overlaps the owner's selection so it can be cleared
    /// (Expand) and reapplied (Collapse). Through InitFilter it also builds a per-row visibility
    /// map of the selection.
    /// </summary>
    class ActiveFilters
    {
        private SheetInfo sheetInfo = null;
        private MergeTable owner = null;

        //applied my filters on master table
        private List<ActiveRangeFilter> items = null;

        //current filter state
        private byte[] filterRows = null;
        /// <summary>
        /// filterLength equals the selection row count once the map exists, and stays zero while
        /// every row counts as visible.
        /// </summary>
        private int filterLength = 0;
        private int visibleRows = 0;

        internal bool HasTables
        {
            get;
            private set;
        }

        internal int VisibleRows
        {
            get
            {
                return visibleRows;
            }
        }

        /// <summary>
        /// Screen updating is off while the AutoFilter is read and is restored in finally. Only a
        /// filter whose range intersects the selection is kept, and its range is not selected.
        /// </summary>
        internal ActiveFilters(MergeTable table)
        {
            owner = table;
            sheetInfo = owner.SheetInfo;

            var ws = sheetInfo.WorkSheet;
            ActionProcess.Instance.ExcelApp.ScreenUpdating = false;

            //initial activefilters
            items = new List<ActiveRangeFilter>();
            try
            {
                if (items.Count <= 0)
                {
                    var autofilter = ws.AutoFilter;
                    if (autofilter != null)
                    {
                        ActiveRangeFilter filter = GetIntersectedFilter(autofilter.Range, false);
                        if (filter != null)
                            items.Add(filter);
                        Marshal.ReleaseComObject(autofilter);
                    }
                }
            }
            finally
            {
                ActionProcess.Instance.ExcelApp.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Releases the COM range held by each captured filter.
        /// </summary>
        internal void Dispose()
        {
            if (items != null)
                foreach (var item in items)
                    item.Dispose();
        }

        /// <summary>
        /// Walks the visible cells of the selection area by area. The map is allocated on the first
        /// area only when the selection is split or cut short. Otherwise that callback returns
        /// false and every row counts as visible. Example: selection rows 5-14 with visible rows
        /// 5-7 and 10-14 gives a 10-byte map with entries 0-2 and 5-9 set, and VisibleRows 8.
        /// </summary>
        internal void InitFilter()
        {
            ExcelHelper.GetSpecialCells(owner.Selection, XlCellType.xlCellTypeVisible, delegate(Range range)
            {
                ExcelHelper.GetMetric(owner.Selection, delegate(int row, int col, int rowCount, int colCount)
                {
                    //obtain Filter status for cells
                    var areas = range.Areas;
                    if (areas != null)
                    {
                        ExcelHelper.EnumAreas(areas, delegate(Range area, int index)
                        {
                            bool result = true;
                            ExcelHelper.GetMetric(area, delegate(int arow, int acol, int arowCount, int acolCount)
                            {
                                // Area indexes start at 1 here, so this check runs on the first
                                // area only.
                                if ((filterRows == null) && (index == 1))
                                    if ((areas.Count > 1) || (rowCount > arowCount))
                                        filterRows = new Byte[filterLength = rowCount];

                                if (filterRows != null)
                                {
                                    // offset turns sheet row numbers into positions relative to
                                    // the selection's top row.
                                    int offset = arow - row;
                                    for (int i = 0; i < arowCount; i++)
                                    {
                                        filterRows[i + offset] = 1;
                                        visibleRows++;
                                    }
                                }
                                else
                                    result = false;
                            });
                            return result;
                        });
                        if (filterRows == null)
                            visibleRows = rowCount;
                    }

                    Marshal.ReleaseComObject(areas);

                });
            });
        }

        /// <summary>
        /// Clears each stored column filter so all rows show.
        /// </summary>
        internal void Expand()
        {
            if (items != null)
                foreach (var item in items)
                    item.Set(false);
        }

        /// <summary>
        /// Reapplies each stored column's saved criteria.
        /// </summary>
        internal void Collapse()
        {
            if (items != null)
                foreach (var item in items)
                    item.Set(true);
        }

        /// <summary>
        /// rowID is 1-based within the data, and header rows shift it to the selection row. Rows
        /// outside the map, and all rows when no map exists, count as enabled. Example: headerRows
        /// 1 and rowID 3 read filterRows[3], the fourth selection row.
        /// </summary>
        internal bool EnableRow(int rowID, int headerRows)
        {
            if (headerRows > 0)
                rowID += headerRows;
            return (filterLength <= 0) || (rowID > filterLength) || (rowID <= 0) || (filterRows[rowID - 1] > 0);
        }

        /// <summary>
        /// The passed range is released in every case, so callers must not use it afterwards.
        /// </summary>
        private ActiveRangeFilter GetIntersectedFilter(Range range, bool needSelect = true)
        {
            ActiveRangeFilter result = null;
            if (range != null)
            {
                //check selection intersect with filter.Range
                if (ExcelHelper.IsIntersected(range, owner.Selection))
                {
                    if (needSelect)
                        range.Select();

                    //create filter for the range
                    result = new ActiveRangeFilter(sheetInfo.WorkSheet, range);
                }
                Marshal.ReleaseComObject(range);
            }
            return result;
        }

        /// <summary>
        /// Same mapping as InitFilter, but for a visible range already obtained. It marks each
        /// area's rows relative to the selection top and treats all rows as visible when the first
        /// area covers the selection.
        /// </summary>
        private void MarkVisibleRows(Range visibleRange)
        {
            ExcelHelper.GetMetric(owner.Selection, delegate(int row, int col, int rowCount, int colCount)
            {
                var rangeAreas = visibleRange.Areas;
                if (rangeAreas != null)
                {
                    ExcelHelper.EnumAreas(rangeAreas, delegate(Range area, int index)
                    {
                        bool marked = true;
                        ExcelHelper.GetMetric(area, delegate(int areaRow, int areaCol, int areaRowCount, int areaColCount)
                        {
                            if ((filterRows == null) && (index == 1))
                                if ((rangeAreas.Count > 1) || (rowCount > areaRowCount))
                                    filterRows = new Byte[filterLength = rowCount];

                            if (filterRows == null)
                            {
                                marked = false;
                                return;
                            }

                            int start = areaRow - row;
                            for (int r = start; r < start + areaRowCount; r++)
                            {
                                filterRows[r] = 1;
                                visibleRows++;
                            }
                        });
                        return marked;
                    });
                    if (filterRows == null)
                        visibleRows = rowCount;
                }

                Marshal.ReleaseComObject(rangeAreas);
            });
        }
    }
    #endregion Active Filters

    #region Active Range Filter
    partial class ActiveRangeFilter
    {
        private List<ActiveColumnFilter> filters;

        /// <summary>
        /// apply true restores each column's saved criteria; false clears them.
        /// </summary>
        internal void Set(bool apply)
        {
            filters.ForEach(f => f.Set(range, apply));
        }

        internal void Dispose()
        {
            // Nulling the range makes a second call do nothing.
            if (range != null)
                Marshal.ReleaseComObject(range);
            range = null;
        }

        private void AddColumnFilter(Filter f, int id)
        {
            filters.Add(new ActiveColumnFilter(f, id));
        }
    }
    #endregion Active Range Filter

    #region Active Column Filter
    /// <summary>
    /// Snapshot of one AutoFilter column taken at construction, so the filter can be removed and
    /// later reapplied with the same criteria.
    /// </summary>
    class ActiveColumnFilter
    {
        internal int ID
        {
            get;
            private set;
        }

        internal bool Active
        {
            get;
            private set;
        }

        internal bool On
        {
            get;
            private set;
        }

        internal object Criteria1
        {
            get;
            private set;
        }

        internal object Criteria2
        {
            get;
            private set;
        }

        internal XlAutoFilterOperator Operator
        {
            get;
            private set;
        }

        internal ActiveColumnFilter(Filter filter, int id)
        {
            ID = id;

            On = filter.On;
            Criteria1 = Type.Missing;
            Criteria2 = Type.Missing;
            // Assignment inside the condition: Active copies On, and only active columns read
            // their criteria.
            if (Active = On)
            {
                Operator = XlAutoFilterOperator.xlAnd;
                // A zero operator is kept as xlAnd.
                if (filter.Operator != 0)
                    Operator = filter.Operator;
                try
                {
                    // Cell-color filters expose an Interior as their criterion. Only its Color is
                    // stored, so it can be passed back to AutoFilter.
                    if (Operator == XlAutoFilterOperator.xlFilterCellColor)
                    {
                        Interior interior = filter.Criteria1 as Interior;
                        if (interior != null)
                            Criteria1 = interior.Color;
                    }
                    else
                        Criteria1 = filter.Criteria1;
                }
                catch (Exception)
                {
                    Criteria1 = Type.Missing;
                }

                try
                {
                    Criteria2 = filter.Criteria2;
                }
                catch (Exception)
                {
                    Criteria2 = Type.Missing;
                }
            }
        }

        internal void Set(Range range, bool apply)
        {
            if (Active)
            {
                // Passing only the field number with missing criteria removes that column's filter
                // while keeping the AutoFilter itself.
                if (apply)
                    range.AutoFilter(ID, Criteria1, Operator, Criteria2, System.Reflection.Missing.Value);
                else
                    range.AutoFilter(ID, System.Reflection.Missing.Value, XlAutoFilterOperator.xlAnd, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
            }
        }
    }
    #endregion Active Column Filter

    #region MergeStatistic
    /// <summary>
    /// Counts filled during the merge and shown as one information message.
    /// </summary>
    class MergeStatistic
    {
        internal int TotalRows = 0;
        internal int MatchingRows = 0;
        internal int UpdatedColumns = 0;
        internal int AddedColumns = 0;
        internal int AddedRows = 0;
        internal bool EnableReport = true;

        internal MergeStatistic()
        {
            EnableReport = true;
        }

        /// <summary>
        /// The processed-rows line always appears. The other lines appear only when their count is
        /// positive, each with a singular or plural format and '\n' passed as a format argument.
        /// Surrounding newlines are trimmed before the message is shown over the active window, and
        /// the marketing notice check follows.
        /// </summary>
        internal void Show()
        {
            if (EnableReport)
            {
                var owner = new Common.Win32WindowAdapter(Common.Windows.WinAPI.GetActiveWindow());
                string message = string.Empty;

                if (MatchingRows == 1)
                    message += string.Format(messages.msgProcessedRow, MatchingRows, TotalRows, "\n");
                else
                    message += string.Format(messages.msgProcessedRows, MatchingRows, TotalRows, "\n");

                if (UpdatedColumns > 0)
                {
                    if (UpdatedColumns == 1)
                        message += string.Format(messages.msgUpdatedColumn, UpdatedColumns, "\n");
                    else
                        message += string.Format(messages.msgUpdatedColumns, UpdatedColumns, "\n");
                }

                if (AddedColumns > 0)
                {
                    if (AddedColumns == 1)
                        message += string.Format(messages.msgAddedColumn, AddedColumns, "\n");
                    else
                        message += string.Format(messages.msgAddedColumns, AddedColumns, "\n");
                }

                if (AddedRows > 0)
                {
                    if (AddedRows == 1)
                        message += string.Format(messages.msgAddedNewRow, AddedRows, "\n");
                    else
                        message += string.Format(messages.msgAddedNewRows, AddedRows, "\n");
                }

                Common.Messages.ShowInformation(owner, message.Trim(new char[] { '\n' }), strings.ProductNameShort);

                AddinManager.ShowMarketingNoticeIfNeeded();
            }
        }
    }
    #endregion MergeStatistic
}
