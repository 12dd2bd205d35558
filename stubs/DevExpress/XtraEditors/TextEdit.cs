// Stand-in for DevExpress.XtraEditors.TextEdit and ButtonEdit: a bordered box around a WinForms
// TextBox; ButtonEdit adds the buttons of Properties.Buttons at the right and raises ButtonClick
// when one is clicked.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        private readonly TextBox textBox;

        protected internal TextEdit(RepositoryItemTextEdit properties) : base(properties)
        {
            BackColor = SystemColors.Window;
            textBox = new TextBox();
            textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBox.TextChanged += (s, e) => OnTextChanged(e);
            textBox.KeyDown += (s, e) => OnKeyDown(e);
            AttachInner(textBox);
            Controls.Add(textBox);
            Size = new Size(100, 20);
            ApplyProperties();
        }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        public override string Text
        {
            get { return textBox != null ? textBox.Text : string.Empty; }
            set { if (textBox != null) textBox.Text = value ?? string.Empty; }
        }

        /// <summary>The text of the box.</summary>
        public override object EditValue
        {
            get { return Text; }
            // In this stub any value becomes its string, and EditValue then reads back that
            // string. DevExpress TextEdit keeps the assigned object in EditValue.
            set { Text = value == null ? string.Empty : value.ToString(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OnEditValueChanged();
        }

        public void SelectAll()
        {
            textBox.SelectAll();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            textBox.Focus();
        }

        protected override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        private void ApplyProperties()
        {
            textBox.ReadOnly = Properties.ReadOnly;
            ApplyAppearance(textBox, Properties.Appearance);
            PerformLayout();
        }

        /// <summary>Width kept free at the right of the text box (for buttons).</summary>
        protected virtual int ButtonsWidth { get { return 0; } }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int h = Math.Max(1, Math.Min(textBox.PreferredHeight, ClientSize.Height - 4));
            textBox.Bounds = new Rectangle(3, Math.Max(2, (ClientSize.Height - h) / 2), Math.Max(0, ClientSize.Width - 6 - ButtonsWidth), h);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    public class ButtonEdit : TextEdit
    {
        private readonly List<Button> buttons = new List<Button>();
        private readonly ToolTip toolTip = new ToolTip();

        public ButtonEdit() : this(new RepositoryItemButtonEdit())
        {
        }

        protected internal ButtonEdit(RepositoryItemButtonEdit properties) : base(properties)
        {
            BuildButtons();
        }

        /// <summary>A key matching a button's Shortcut clicks that button.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            foreach (EditorButton eb in Properties.Buttons)
            {
                if (eb.Visible && eb.Enabled && eb.Shortcut != null && eb.Shortcut.Key != Keys.None && eb.Shortcut.Key == e.KeyData)
                {
                    e.Handled = true;
                    OnClickButton(new ButtonPressedEventArgs());
                    return;
                }
            }
        }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        public event ButtonPressedEventHandler ButtonClick;

        protected virtual void OnClickButton(ButtonPressedEventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(this, e);
        }

        protected override int ButtonsWidth
        {
            get
            {
                int width = 0;
                foreach (Button b in buttons)
                    width += b.Width;
                return width;
            }
        }

        protected override void OnPropertiesChanged()
        {
            BuildButtons();
            base.OnPropertiesChanged();
        }

        private void BuildButtons()
        {
            foreach (Button b in buttons)
            {
                Controls.Remove(b);
                b.Dispose();
            }
            buttons.Clear();
            foreach (EditorButton eb in Properties.Buttons)
            {
                if (!eb.Visible)
                    continue;
                Button b = new Button();
                b.FlatStyle = FlatStyle.Flat;
                b.FlatAppearance.BorderSize = 0;
                b.TabStop = false;
                b.Enabled = eb.Enabled;
                if (eb.Kind == ButtonPredefines.Glyph && eb.Image != null)
                    b.Image = eb.Image;
                else if (eb.Kind == ButtonPredefines.Combo)
                    b.Text = "\u25BE";
                else
                    b.Text = string.IsNullOrEmpty(eb.Caption) ? "..." : eb.Caption;
                b.Width = eb.Width > 0 ? eb.Width : (b.Image != null ? b.Image.Width + 6 : 18);
                if (!string.IsNullOrEmpty(eb.ToolTip))
                    toolTip.SetToolTip(b, eb.ToolTip);
                b.Click += (s, e) => OnClickButton(new ButtonPressedEventArgs());
                buttons.Add(b);
                Controls.Add(b);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int x = ClientSize.Width - 1;
            foreach (Button b in buttons)
            {
                x -= b.Width;
                b.Bounds = new Rectangle(x, 1, b.Width, Math.Max(0, ClientSize.Height - 2));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
