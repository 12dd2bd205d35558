/*
 * Spreads one progress bar across nested steps. The root wraps ProgressValueArgs and holds the
 * position. Children made by GetChild pass text, cancel checks and value updates up to the root.
 * Set UpdateCount on the root before calling UpdateValue, since its step starts at zero.
 */
using System;

using ObroVik.AddIns.Templates;


namespace ObroVik.AddIns.XLMergeTables
{
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class ProgressEvent
  {
    #region Fields
    ProgressValueArgs pe = null;
    ProgressEvent owner = null;
    double position = 0;
    private int maxValue = Consts.ProgressMaxValue;
    double step = 0;
    #endregion Fields
    #region Properties
    /// <summary>
    /// step = maxValue / count; for example, 1000 / 4 gives 250 per update.
    /// </summary>
    internal int UpdateCount { set { step = (double)maxValue / (double)value; } }
    internal bool Cancel { get { return owner != null ? owner.Cancel : pe.Cancel; } }
    #endregion Properties
    #region Methods
    internal ProgressEvent(ProgressValueArgs e)
    {
      pe = e;
      owner = null;
      e.MaxValue = maxValue;
    }
    internal ProgressEvent(ProgressEvent owner, int maxValue)
    {
      this.owner = owner;
      this.maxValue = maxValue;
      this.step = maxValue;
    }
    internal void UpdateText(string text)
    {
      if (owner != null) { owner.UpdateText(text); return; }
      pe.Text = text;
    }
    internal void UpdateValue()
    {
      updateValue(step);
    }
    private void updateValue(double value)
    {
      if (owner != null)
      {
        owner.updateValue(value);
        return;
      }

      // Once the position reaches maxValue it stops growing, but the bar is still refreshed.
      if (position < maxValue)
      {
        position += value;
      }
      pe.UpdatePosition((int)Math.Round(position));
    }

    internal ProgressEvent GetChild()
    {
      // A child's range is one parent step: with a parent step of 250 and a child count of 5, each
      // child update advances the root by 50. Without UpdateCount, a single child update moves it
      // a full parent step.
      return new ProgressEvent(this, (int)Math.Round(step));
    }
    #endregion Methods
  }
}
