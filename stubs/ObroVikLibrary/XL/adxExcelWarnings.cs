// Stand-in for the maker's library Excel warnings (ObroVik.AddIns.Common.XL.adxExcelWarnings): the
// prompt that offers a backup copy of the worksheet before an add-in changes it.
using System.Windows.Forms;
using TL = ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Common.XL
{
    public static class adxExcelWarnings
    {
        /// <summary>Asks whether to back up the worksheet first: Yes backs it up, No goes on without
        /// a copy, Cancel stops. neverShowAgain is the state of the "do not show again" box.</summary>
        public static DialogResult ShowBackupWarning(IWin32Window owner, string caption, ref bool neverShowAgain)
        {
            return Messages.ShowWarning(owner,
                "The add-in is going to change your worksheet, and the changes cannot be undone.\n\n" +
                "Do you want to make a backup copy of the worksheet first?",
                caption, MessageBoxButtons.YesNoCancel, TL.ui.DoNotShowThisMessageAgain, ref neverShowAgain);
        }
    }
}
