// Stand-in for DevExpress.XtraEditors.ViewInfo: what a painted editor or label is made of, as far as
// the callers look at it (a check box's state, a label's image bounds).
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>How an editor in a cell is painted.</summary>
    public class BaseEditViewInfo
    {
    }

    /// <summary>A check box in a cell; CheckInfo.State Disabled paints it greyed.</summary>
    public class CheckEditViewInfo : BaseEditViewInfo
    {
        internal CheckEditViewInfo() { CheckInfo = new ObjectInfoArgs(); }
        public ObjectInfoArgs CheckInfo { get; private set; }
    }

    /// <summary>Where a LabelControl paints its image.</summary>
    public class LabelControlViewInfo
    {
        public Rectangle ImageBounds { get; internal set; }
    }
}
