// Stand-in for DevExpress.XtraEditors.PictureEdit: shows its EditValue (an Image) centred, shrunk to
// fit when it is larger than the control.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PictureEdit : BaseEdit
    {
        public PictureEdit() : this(new RepositoryItemPictureEdit())
        {
        }

        internal PictureEdit(RepositoryItemPictureEdit properties) : base(properties)
        {
            BackColor = Color.Transparent;
            Size = new Size(100, 100);
            ApplyProperties();
        }

        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            Invalidate();
        }

        protected override void OnPropertiesChanged()
        {
            ApplyProperties();
            base.OnPropertiesChanged();
        }

        private void ApplyProperties()
        {
            SetStyle(ControlStyles.Selectable, Properties.AllowFocused);
            TabStop = Properties.AllowFocused;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color back = Properties.Appearance.GetBackColor(Color.Empty);
            if (!back.IsEmpty && back.A > 0)
                using (SolidBrush brush = new SolidBrush(back))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            Image image = EditValue as Image;
            if (image != null)
            {
                Size size = image.Size;
                if (size.Width > ClientSize.Width || size.Height > ClientSize.Height)
                {
                    float scale = System.Math.Min((float)ClientSize.Width / size.Width, (float)ClientSize.Height / size.Height);
                    size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
                }
                e.Graphics.DrawImage(image, (ClientSize.Width - size.Width) / 2, (ClientSize.Height - size.Height) / 2, size.Width, size.Height);
            }
            if (Properties.BorderStyle != BorderStyles.NoBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
