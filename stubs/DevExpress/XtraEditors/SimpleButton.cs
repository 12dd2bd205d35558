// Stand-in for DevExpress.XtraEditors.SimpleButton: a WinForms Button inside; a click raises Click
// and, when DialogResult is set, closes the form with that result, as a form button does.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : BaseControl, IButtonControl
    {
        private readonly Button button;

        public SimpleButton()
        {
            button = new Button();
            button.Dock = DockStyle.Fill;
            button.UseVisualStyleBackColor = true;
            button.Click += (s, e) => OnClick(e);
            AttachInner(button);
            Controls.Add(button);
            Size = new Size(75, 23);
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => ApplyAppearance(button, Appearance);
        }

        public AppearanceObject Appearance { get; private set; }

        public DialogResult DialogResult { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            button.Text = Text;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (DialogResult != DialogResult.None)
            {
                Form form = FindForm();
                if (form != null)
                    form.DialogResult = DialogResult;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            button.Focus();
        }

        public void NotifyDefault(bool value)
        {
        }

        /// <summary>Clicks the button when it is enabled.</summary>
        public void PerformClick()
        {
            if (Enabled)
                OnClick(EventArgs.Empty);
        }
    }
}
