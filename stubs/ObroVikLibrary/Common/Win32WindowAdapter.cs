// Stand-in for the maker's library window-handle adapter (ObroVik.AddIns.Common.Win32WindowAdapter):
// lets a raw window handle be the owner of a dialog.
using System;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
    public class Win32WindowAdapter : IWin32Window
    {
        public Win32WindowAdapter(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
