// Stand-in for DevExpress.XtraEditors.BaseControl, BaseEdit, XtraUserControl and XtraForm: WinForms
// controls that also carry a super tip (shown while the mouse rests on them), a look-and-feel
// object (kept, not drawn) and, for editors, an EditValue and their settings (Properties).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseControl : Control
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        private bool showToolTips = true;

        public BaseControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public SuperToolTip SuperTip { get; set; }
        /// <summary>Plain tip text, shown when there is no SuperTip.</summary>
        public string ToolTip { get; set; }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public ToolTipController ToolTipController { get; set; }

        /// <summary>While false no tip is shown; turning it on with the mouse over the control shows it.</summary>
        public bool ShowToolTips
        {
            get { return showToolTips; }
            set
            {
                if (showToolTips == value)
                    return;
                showToolTips = value;
                if (!value)
                    ActiveController.HideHint();
                else if (IsHandleCreated && ClientRectangle.Contains(PointToClient(Control.MousePosition)))
                    ShowTip();
            }
        }

        private ToolTipController ActiveController { get { return ToolTipController ?? ToolTipController.DefaultController; } }

        /// <summary>
        /// Makes a child that fills (part of) this control report hover and leave as if they
        /// happened on this control, so the tip also shows over the child.
        /// </summary>
        protected void AttachInner(Control inner)
        {
            inner.MouseHover += (s, e) => OnMouseHover(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
        }

        /// <summary>Gives inner the font and fore colour the appearance sets, else this control's.</summary>
        internal static void ApplyAppearance(Control inner, AppearanceObject appearance)
        {
            if (appearance.Options.UseFont && appearance.Font != null)
                inner.Font = appearance.Font;
            else
                inner.ResetFont();
            if (appearance.Options.UseForeColor)
                inner.ForeColor = appearance.ForeColor;
            else
                inner.ResetForeColor();
        }

        /// <summary>The tip for the mouse position: the controller's answer to GetActiveObjectInfo, else
        /// SuperTip, else ToolTip text.</summary>
        private SuperToolTip GetTip()
        {
            ToolTipControlInfo info = ActiveController.GetObjectInfo(this, PointToClient(Control.MousePosition));
            if (info != null)
                return MakeTip(info.Text, info.ToolTipImage);
            if (SuperTip != null)
                return SuperTip;
            return string.IsNullOrEmpty(ToolTip) ? null : MakeTip(ToolTip, null);
        }

        private static SuperToolTip MakeTip(string text, Image image)
        {
            ToolTipItem item = new ToolTipItem();
            item.Text = text;
            item.Image = image;
            SuperToolTip tip = new SuperToolTip();
            tip.Items.Add(item);
            return tip;
        }

        private void ShowTip()
        {
            SuperToolTip tip = GetTip();
            if (tip == null)
                return;
            ToolTipControllerShowEventArgs args = new ToolTipControllerShowEventArgs();
            args.SuperTip = tip;
            args.ToolTipType = ToolTipType.SuperTip;
            args.ToolTipStyle = ActiveController.ToolTipStyle;
            ActiveController.ShowHint(args, Control.MousePosition);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (showToolTips)
                ShowTip();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ActiveController.HideHint();
        }
    }

    /// <summary>Base of the editors: an EditValue and the settings object it is built from.</summary>
    public abstract class BaseEdit : BaseControl
    {
        private readonly RepositoryItem properties;
        private object editValue;

        protected BaseEdit(RepositoryItem properties)
        {
            this.properties = properties;
            properties.PropertiesChanged += OnPropertiesChangedHandler;
        }

        public RepositoryItem Properties { get { return properties; } }

        public event EventHandler EditValueChanged;

        public virtual object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                    return;
                editValue = value;
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
            if (EditValueChanged != null)
                EditValueChanged(this, EventArgs.Empty);
        }

        private void OnPropertiesChangedHandler(object sender, EventArgs e)
        {
            OnPropertiesChanged();
        }

        /// <summary>Called when a value of Properties changes; editors copy it to their parts.</summary>
        protected virtual void OnPropertiesChanged()
        {
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                properties.PropertiesChanged -= OnPropertiesChangedHandler;
            base.Dispose(disposing);
        }
    }

    /// <summary>User control with an Appearance (back colour, font) and a look and feel; its font is
    /// DevExpress's default unless one is set.</summary>
    public class XtraUserControl : UserControl
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();

        public XtraUserControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Font = AppearanceObject.DefaultFont;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => ApplyAppearance(this, Appearance);
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }

        internal static void ApplyAppearance(Control control, AppearanceObject appearance)
        {
            if (appearance.Options.UseBackColor)
                control.BackColor = appearance.BackColor;
            if (appearance.Options.UseForeColor)
                control.ForeColor = appearance.ForeColor;
            if (appearance.Options.UseFont && appearance.Font != null)
                control.Font = appearance.Font;
        }
    }

    /// <summary>Form with an Appearance; its font is DevExpress's default unless one is set.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            Font = AppearanceObject.DefaultFont;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => XtraUserControl.ApplyAppearance(this, Appearance);
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>The form's background picture.</summary>
        public Image BackgroundImageStore
        {
            get { return BackgroundImage; }
            set { BackgroundImage = value; }
        }

        public ImageLayout BackgroundImageLayoutStore
        {
            get { return BackgroundImageLayout; }
            set { BackgroundImageLayout = value; }
        }
    }
}
