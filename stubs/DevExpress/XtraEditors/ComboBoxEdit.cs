// Stand-in for DevExpress.XtraEditors.ComboBoxEdit: a WinForms ComboBox filled from
// Properties.Items. Opening the list raises Properties.Popup; closing it raises Properties.CloseUp,
// whose (possibly replaced) Value then becomes the EditValue when AcceptValue stays true. Rows are
// painted through Properties.DrawItem when it has handlers. ShowPopup drops the list once the mouse
// button is up, so a click that opened it cannot close it again.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : BaseEdit
    {
        /// <summary>A combo box that asks first whether a turn of the wheel may change it.</summary>
        private class WheelComboBox : ComboBox
        {
            internal Action<HandledMouseEventArgs> Wheel;

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                HandledMouseEventArgs args = e as HandledMouseEventArgs ?? new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
                if (Wheel != null)
                    Wheel(args);
                if (!args.Handled)
                    base.OnMouseWheel(e);
            }
        }

        private readonly WheelComboBox comboBox;
        private readonly Timer dropTimer;
        private int releasedTicks;
        private bool popupOpen;
        private bool loading;

        public ComboBoxEdit() : this(new RepositoryItemComboBox())
        {
        }

        internal ComboBoxEdit(RepositoryItemComboBox properties) : base(properties)
        {
            comboBox = new WheelComboBox();
            comboBox.Dock = DockStyle.Fill;
            comboBox.DrawMode = DrawMode.OwnerDrawFixed;
            comboBox.DrawItem += OnDrawItem;
            comboBox.DropDown += (s, e) => OpenPopup();
            comboBox.SelectionChangeCommitted += (s, e) => OnSelectionCommitted();
            comboBox.DropDownClosed += (s, e) => ClosePopupCore(EditValue, PopupCloseMode.Cancel);
            comboBox.Wheel = e => Properties.RaiseMouseWheel(this, e);
            comboBox.KeyDown += (s, e) => OnKeyDown(e);
            AttachInner(comboBox);
            Controls.Add(comboBox);
            dropTimer = new Timer();
            dropTimer.Interval = 30;
            dropTimer.Tick += OnDropTimer;
            Size = new Size(100, 20);
            ApplyProperties();
        }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                base.EditValue = value;
                ShowValue();
            }
        }

        /// <summary>Index in Properties.Items of EditValue; setting it selects that row as EditValue.</summary>
        public int SelectedIndex
        {
            get { return EditValue == null ? -1 : Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        /// <summary>True from ShowPopup (or the list dropping) until CloseUp.</summary>
        internal bool IsPopupOpen { get { return popupOpen; } }

        /// <summary>Opens the drop-down list (raises Properties.Popup); the list drops when no mouse
        /// button is down.</summary>
        public void ShowPopup()
        {
            OpenPopup();
            if (!comboBox.IsHandleCreated)
                return;
            releasedTicks = 0;
            dropTimer.Start();
        }

        private void OnDropTimer(object sender, EventArgs e)
        {
            if (Control.MouseButtons != MouseButtons.None)
            {
                releasedTicks = 0;
                return;
            }
            // One more tick after the release, so the click that is still being handled comes first.
            if (++releasedTicks < 2)
                return;
            dropTimer.Stop();
            if (popupOpen && Parent != null && !comboBox.DroppedDown)
            {
                comboBox.Focus();
                comboBox.DroppedDown = true;
            }
        }

        /// <summary>Closes the list and takes the highlighted row (raises Properties.CloseUp), as a click
        /// on a row does.</summary>
        public void ClosePopup()
        {
            ClosePopupCore(comboBox.SelectedIndex >= 0 ? comboBox.SelectedItem : EditValue, PopupCloseMode.Normal);
        }

        private void OpenPopup()
        {
            if (popupOpen)
                return;
            popupOpen = true;
            Properties.RaisePopup(this);
        }

        private void ClosePopupCore(object value, PopupCloseMode mode)
        {
            if (!popupOpen)
                return;
            popupOpen = false;
            CloseUpEventArgs args = new CloseUpEventArgs(value, mode != PopupCloseMode.Cancel, mode);
            Properties.RaiseCloseUp(this, args);
            if (comboBox.IsHandleCreated && comboBox.DroppedDown)
                comboBox.DroppedDown = false;
            if (args.AcceptValue)
                EditValue = args.Value;
            else
                ShowValue();
        }

        private void OnSelectionCommitted()
        {
            if (loading)
                return;
            if (popupOpen)
                ClosePopupCore(comboBox.SelectedItem, PopupCloseMode.Normal);
            else
                EditValue = comboBox.SelectedItem;
        }

        /// <summary>Paints a row; the edit part (index -1) shows EditValue even when it is not a row.</summary>
        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            object value = e.Index >= 0 ? comboBox.Items[e.Index] : EditValue;
            AppearanceObject appearance = new AppearanceObject();
            appearance.Font = e.Font;
            appearance.ForeColor = e.ForeColor;
            appearance.BackColor = e.BackColor;
            if (e.Index >= 0)
                appearance.Combine(Properties.AppearanceDropDown);
            else if (Properties.ReadOnly)
                appearance.Combine(Properties.AppearanceReadOnly);
            if (e.Index >= 0 && Properties.HasDrawItem)
            {
                DrawItemState state = (e.State & DrawItemState.Selected) != 0 ? DrawItemState.Selected : DrawItemState.None;
                ListBoxDrawItemEventArgs args = new ListBoxDrawItemEventArgs(new GraphicsCache(e.Graphics), appearance, e.Bounds, value, state);
                Properties.RaiseDrawItem(this, args);
                if (args.Handled)
                    return;
            }
            e.DrawBackground();
            string text = value == null ? string.Empty : value.ToString();
            TextRenderer.DrawText(e.Graphics, text, appearance.Font, e.Bounds, appearance.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        /// <summary>Selects the row holding EditValue; a value not in the list is painted as text.</summary>
        private void ShowValue()
        {
            loading = true;
            try
            {
                comboBox.SelectedIndex = EditValue == null ? -1 : comboBox.Items.IndexOf(EditValue);
                comboBox.Invalidate();
            }
            finally
            {
                loading = false;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            comboBox.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                dropTimer.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        private void ApplyProperties()
        {
            loading = true;
            try
            {
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                comboBox.Items.Clear();
                foreach (object item in Properties.Items)
                    comboBox.Items.Add(item);
                if (Properties.DropDownItemHeight > 0)
                    comboBox.ItemHeight = Properties.DropDownItemHeight;
                comboBox.Enabled = !Properties.ReadOnly;
                ApplyAppearance(comboBox, Properties.Appearance);
            }
            finally
            {
                loading = false;
            }
            ShowValue();
        }
    }
}
