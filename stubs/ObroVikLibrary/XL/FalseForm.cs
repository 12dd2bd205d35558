// Stand-in for the maker's library thread helper (ObroVik.AddIns.Common.XL._ExcelCollectionPro.FalseForm):
// a hidden window created on the add-in's thread, so that later work can be handed to that thread.
using System.Windows.Forms;

namespace ObroVik.AddIns.Common.XL
{
    public static class _ExcelCollectionPro
    {
        public class FalseForm : Form
        {
            private static FalseForm instance;

            private FalseForm()
            {
                ShowInTaskbar = false;
            }

            /// <summary>Creates the hidden window on the calling thread (once).</summary>
            public static void InitThread()
            {
                if (instance != null && !instance.IsDisposed)
                    return;
                instance = new FalseForm();
                instance.CreateHandle();
            }
        }
    }
}
