// Stand-in for the maker's library wizard step painter (ObroVik.AddIns.XLMergeTables.Wizard.StepsPainter):
// draws on a page header how far the wizard has come. CustomTab pages reach it through their
// stepsPainter field.
using System.Drawing;

namespace ObroVik.AddIns.XLMergeTables.Wizard
{
    /// <summary>Paints one dot per step reached in the bottom-right corner of the header.</summary>
    public class StepsPainter
    {
        public int LineStep { get; set; }

        public void Paint(Graphics graphics, Rectangle bounds)
        {
            int size = ObroVik.AddIns.Common.DPIUtils.GetSizeFromDpiInt(6);
            int gap = size;
            int x = bounds.Right - LineStep * (size + gap);
            int y = bounds.Bottom - 2 * size;
            using (Brush brush = new SolidBrush(Color.FromArgb(0, 114, 198)))
                for (int i = 0; i < LineStep; i++)
                    graphics.FillEllipse(brush, x + i * (size + gap), y, size, size);
        }
    }
}
