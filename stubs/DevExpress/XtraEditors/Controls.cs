// Stand-in for DevExpress.XtraEditors.Controls (editor buttons, border and check styles, the
// ButtonClick and CloseUp event arguments, combo-box items) and, of DevExpress.XtraEditors, the
// layout enums, PopupCloseMode and the drop-down row drawing arguments (ListBoxDrawItemEventArgs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { MiddleCenter, MiddleLeft }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>How a drop-down was closed: Normal takes the picked row, Cancel keeps the old value.</summary>
    public enum PopupCloseMode { Normal, Cancel }

    /// <summary>One row of a drop-down list to paint; set Handled after painting it.</summary>
    public class ListBoxDrawItemEventArgs : EventArgs
    {
        internal ListBoxDrawItemEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, AppearanceObject appearance,
            Rectangle bounds, object item, System.Windows.Forms.DrawItemState state)
        {
            Cache = cache;
            Appearance = appearance;
            Bounds = bounds;
            Item = item;
            State = state;
        }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public Rectangle Bounds { get; private set; }
        public object Item { get; private set; }
        public System.Windows.Forms.DrawItemState State { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple }

    public enum ButtonPredefines { Glyph, Combo }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum CheckStyles { Default = 0, Radio = 1 }

    /// <summary>A button shown at the right of a ButtonEdit; Changed tells the editor to rebuild.</summary>
    public class EditorButton
    {
        private Image image;
        private string toolTip;
        private int width = -1;

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Caption = string.Empty;
            Enabled = true;
            Visible = true;
        }

        /// <summary>
        /// isLeft, imageLocation, appearance, tag, superTip and enableImageTransparency are dropped
        /// in this stub. DevExpress keeps them on the button, and IsLeft places it at the left of
        /// the editor.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance,
            string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
        {
            Kind = kind;
            Caption = caption;
            this.width = width;
            Enabled = enabled;
            Visible = visible;
            this.image = image;
            this.toolTip = toolTip;
            Shortcut = shortcut;
        }

        internal event EventHandler Changed;

        public ButtonPredefines Kind { get; private set; }
        public string Caption { get; private set; }
        public int Width { get { return width; } set { width = value; OnChanged(); } }
        public bool Enabled { get; private set; }
        public bool Visible { get; private set; }
        /// <summary>Key that clicks the button while the editor has focus.</summary>
        public KeyShortcut Shortcut { get; private set; }
        public Image Image { get { return image; } set { image = value; OnChanged(); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; OnChanged(); } }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class EditorButtonCollection : IEnumerable<EditorButton>
    {
        private readonly List<EditorButton> buttons = new List<EditorButton>();

        internal event EventHandler Changed;

        public int Count { get { return buttons.Count; } }
        public EditorButton this[int index] { get { return buttons[index]; } }

        public void Add(EditorButton button)
        {
            buttons.Add(button);
            button.Changed += OnChanged;
            OnChanged(this, EventArgs.Empty);
        }

        public void AddRange(EditorButton[] items)
        {
            foreach (EditorButton button in items)
                Add(button);
        }

        private void OnChanged(object sender, EventArgs e)
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public IEnumerator<EditorButton> GetEnumerator() { return buttons.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return buttons.GetEnumerator(); }
    }

    /// <summary>
    /// In this stub the arguments carry no Button, so a handler cannot tell which button was
    /// clicked. DevExpress passes the clicked EditorButton.
    /// </summary>
    public class ButtonPressedEventArgs : EventArgs
    {
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>
    /// Raised when a drop-down closes. Value is what the editor takes when AcceptValue stays true;
    /// handlers may replace it.
    /// </summary>
    public class CloseUpEventArgs : EventArgs
    {
        internal CloseUpEventArgs(object value, bool acceptValue, PopupCloseMode closeMode)
        {
            Value = value;
            AcceptValue = acceptValue;
            CloseMode = closeMode;
        }
        public object Value { get; set; }
        public bool AcceptValue { get; set; }
        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

    public class ComboBoxItemCollection : IEnumerable<object>
    {
        private readonly List<object> items = new List<object>();
        private int updateCount;

        internal event EventHandler Changed;

        public int Count { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } }

        public int Add(object item)
        {
            items.Add(item);
            OnChanged();
            return items.Count - 1;
        }

        public void AddRange(object[] values)
        {
            items.AddRange(values);
            OnChanged();
        }

        public void Clear()
        {
            items.Clear();
            OnChanged();
        }

        public int IndexOf(object item) { return items.IndexOf(item); }

        /// <summary>Holds back change notices until the matching EndUpdate.</summary>
        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0)
                updateCount--;
            OnChanged();
        }

        private void OnChanged()
        {
            if (updateCount == 0 && Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public IEnumerator<object> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}
