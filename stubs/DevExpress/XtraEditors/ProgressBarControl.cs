// Stand-in for DevExpress.XtraEditors.ProgressBarControl: a WinForms ProgressBar whose range and
// step come from Properties (RepositoryItemProgressBar).
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar bar;

        public ProgressBarControl() : base(new RepositoryItemProgressBar())
        {
            bar = new ProgressBar();
            bar.Dock = DockStyle.Fill;
            Controls.Add(bar);
            Size = new Size(100, 18);
            ApplyProperties();
        }

        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

        /// <summary>Current value, kept between Minimum and Maximum.</summary>
        public int Position
        {
            get { return bar.Value; }
            set { bar.Value = System.Math.Max(bar.Minimum, System.Math.Min(bar.Maximum, value)); }
        }

        /// <summary>Moves Position on by Properties.Step.</summary>
        public void PerformStep()
        {
            Position = Position + Properties.Step;
        }

        protected override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        private void ApplyProperties()
        {
            bar.Minimum = System.Math.Min(Properties.Minimum, Properties.Maximum);
            bar.Maximum = Properties.Maximum;
            bar.Step = Properties.Step;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int minimum;
        private int maximum = 100;
        private int step = 10;

        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get { return step; } set { step = value; OnPropertiesChanged(); } }

        internal override BaseEdit CreateEditor() { return new ProgressBarControl(); }
    }
}
