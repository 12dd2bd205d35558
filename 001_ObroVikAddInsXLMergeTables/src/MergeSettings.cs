/*
 * Models the column mapping for a table merge. Each item pairs a master-table column with a
 * lookup-table column and carries a Match, Update or Append action set by its subclass. Items use
 * their owning MergeSettings to resolve lookup names and report lookup changes to it.
 * MergeSettingsItems links its checked items, in list order, into a MergeExpression chain.
 * LookupFieldView and MasterFieldView wrap an item to supply its display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObroVik.MSO;

namespace ObroVik.AddIns.XLMergeTables
{
  #region MergeSettingsItem
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class MergeSettingsItem
  {
    #region Fields
    /// <summary>
    /// SetLookup calls into this owner both to resolve the field name and to report the change.
    /// </summary>
    protected MergeSettings owner = null;
    #endregion Fields
    #region Properties
    internal MergeDataColumn Lookup { get; private set; }
    internal MergeDataColumn Master { get; private set; }
    /// <summary>
    /// PreLookup is assigned from outside and is only read by Matching.
    /// </summary>
    internal MergeDataColumn PreLookup { get; set; }
    protected MergeSettingsItemAction action = MergeSettingsItemAction.Undefined;
    internal MergeSettingsItemAction Action { get { return action; } }
    /// <summary>
    /// By default an item counts as selected once a lookup column is chosen; AppendSettingsItem
    /// overrides this.
    /// </summary>
    internal virtual bool Checked { get { return Lookup != null; } }
    #endregion Properties
    #region Methods
    internal MergeSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
    {
      this.owner = mOwner;
      this.Master = masterField;
      this.Lookup = lookupField;
    }
    internal void SetLookup(string fieldName)
    {
      // The previous lookup is captured before it is overwritten so the owner receives both the
      // item and its old value.
      var tmp = Lookup;
      // A null or empty name clears the lookup instead of resolving a column.
      if (string.IsNullOrEmpty(fieldName))
      {
        Lookup = null;
      }
      else
      {
        Lookup = owner.GetLookupfield(fieldName);
      }
      owner.ItemLookupChanged(this, tmp);
    }
    internal void SetMaster(MergeDataColumn dataColumn)
    {
      Master = dataColumn;
    }

    /// <summary>
    /// Column names are compared case-insensitively, so "ID" matches "id"; a missing Master or
    /// PreLookup gives false.
    /// </summary>
    internal bool Matching()
    {
      return this.Master != null && this.PreLookup != null &&
        this.Master.Name.ToLower() == this.PreLookup.Name.ToLower();
    }

    /// <summary>
    /// The text begins with Master's text (empty if null), then " - ", then Lookup's text or
    /// NoneColumnValue when no lookup is set.
    /// </summary>
    public override string ToString()
    {
      var lookup = this.Master != null ? this.Master.ToString() : string.Empty;
      var master =	this.Lookup != null ? this.Lookup.ToString() : Localization.ui.NoneColumnValue;
      return lookup + " - " + master;
    }
    #endregion Methods
  }


  [System.Runtime.InteropServices.ComVisible(false)]
  internal class MatchSettingsItem : MergeSettingsItem
  {
    #region Methods
    internal MatchSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
      : base(mOwner, masterField, lookupField)
    {
      this.action = MergeSettingsItemAction.Match;
    }
    #endregion Methods
  }

  [System.Runtime.InteropServices.ComVisible(false)]
  internal class UpdateSettingsItem : MergeSettingsItem
  {
    #region Methods
    internal UpdateSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
      : base(mOwner, masterField, lookupField)
    {
      this.action = MergeSettingsItemAction.Update;
    }
    #endregion Methods
  }

  [System.Runtime.InteropServices.ComVisible(false)]
  internal class AppendSettingsItem : MergeSettingsItem
  {
    #region Properties
    /// <summary>
    /// Append items are selected as soon as a master column exists, whether or not a lookup is set.
    /// </summary>
    internal override bool Checked { get { return Master != null; } }
    #endregion Properties
    #region Methods
    internal AppendSettingsItem(MergeSettings mOwner, MergeDataColumn masterField, MergeDataColumn lookupField)
      : base(mOwner, masterField, lookupField)
    {
      this.action = MergeSettingsItemAction.Append;
    }
    #endregion Methods
  }

  #endregion MergeSettingsItem

  [System.Runtime.InteropServices.ComVisible(false)]
  internal class MergeSettingsItems : List<MergeSettingsItem>
  {
    #region Properties
    private MergeExpression expression;
    /// <summary>
    /// The chain is built on the first read that finds a checked item and is then cached, so later
    /// edits to the list are not reflected. With no checked item it stays null and is scanned again
    /// on the next read. Example: items A (checked), B (unchecked), C (checked) give A followed by
    /// C.
    /// </summary>
    internal MergeExpression Expression
    {
      get
      {
        if (expression == null)
        {
          MergeExpression parent = null;
          foreach (var item in this)
          {
            if (item.Checked)
            {
              if (expression == null)
              {
                // parent always points at the tail, so each new expression is attached through
                // Next.
                parent = expression = new MergeExpression(item.Master, item.Lookup);
              }
              else
              {
                parent = parent.Next = new MergeExpression(item.Master, item.Lookup);
              }
            }
          }
        }
        return expression;
      }
    }
    #endregion Properties
  }

  #region LookupFieldView and MasterFieldView
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class LookupFieldView
  {
    MergeSettingsItem owner;
    internal LookupFieldView(MergeSettingsItem item)
    {
      owner = item;
    }
    public override string ToString()
    {
      // Shows the lookup column's text whenever one is set; otherwise shows the SelectColumn
      // prompt.
      if ((Options.Instance.MasterTableHasHeader && Options.Instance.LookupTableHasHeader) || owner.Lookup != null)
      {
        if (owner.Lookup != null)
        {
          return owner.Lookup.ToString();
        }
      }
      return Localization.ui.SelectColumn;
    }
  }

  [System.Runtime.InteropServices.ComVisible(false)]
  internal class MasterFieldView
  {
    MergeSettingsItem owner;
    internal MasterFieldView(MergeSettingsItem item)
    {
      owner = item;
    }
    /// <summary>
    /// Append items show EditName when it is not null; every other case uses Master's text, and a
    /// missing Master gives null.
    /// </summary>
    public override string ToString()
    {
      if (owner.Master != null)
      {
        var name = owner.Master.EditName;
        if (owner.Action == MergeSettingsItemAction.Append)
        {
          if( name != null)
          {
            return name;
          }
          return owner.Master.ToString();
        }
        return owner.Master.ToString();
      }
      return null;
    }
  }
  #endregion
}
