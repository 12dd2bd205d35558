// Stand-in for DevExpress.XtraEditors.CheckEdit: a WinForms CheckBox whose caption comes from
// Properties.Caption; Checked, CheckState, CheckedChanged and EditValue work as on a check box.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox checkBox;

        public CheckEdit() : this(new RepositoryItemCheckEdit())
        {
        }

        internal CheckEdit(RepositoryItemCheckEdit properties) : base(properties)
        {
            checkBox = new CheckBox();
            checkBox.Dock = DockStyle.Fill;
            checkBox.BackColor = System.Drawing.Color.Transparent;
            checkBox.CheckedChanged += (s, e) => OnCheckedChanged();
            AttachInner(checkBox);
            Controls.Add(checkBox);
            Size = new System.Drawing.Size(75, 19);
            ApplyProperties();
        }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return checkBox.Checked; }
            set { checkBox.Checked = value; }
        }

        /// <summary>The Checked value as a bool.</summary>
        public override object EditValue
        {
            get { return checkBox.Checked; }
            set { checkBox.Checked = value is bool && (bool)value; }
        }

        private void OnCheckedChanged()
        {
            if (CheckedChanged != null)
                CheckedChanged(this, EventArgs.Empty);
            OnEditValueChanged();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            checkBox.Focus();
        }

        protected override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        private void ApplyProperties()
        {
            checkBox.Text = Properties.Caption;
            ApplyAppearance(checkBox, Properties.Appearance);
            checkBox.AutoCheck = !Properties.ReadOnly;
            FitCaption();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitCaption();
        }

        /// <summary>With AutoWidth, the editor is as wide as its check box and caption.</summary>
        private void FitCaption()
        {
            // Mono's CheckBox measures its caption only when it sizes itself.
            checkBox.AutoSize = Properties.AutoWidth;
            if (Properties.AutoWidth)
                Width = checkBox.PreferredSize.Width;
        }
    }
}
