// Stand-in for the maker's library automatic backup (ObroVik.AddIns.Common.AutoBackup): before an
// add-in operation changes a worksheet, copies the sheet (see adxExcelUtils.BackupWorksheet), once
// per operation.
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common.XL;
using TL = ObroVik.AddIns.Templates.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common
{
    public static class AutoBackup
    {
        private static string backupOwnerOperation;

        /// <summary>Forgets which operation made the last backup, so the next one makes a new one.</summary>
        public static void ClearBackupOwnerOperation()
        {
            backupOwnerOperation = null;
        }

        /// <summary>Copies the sheet behind itself (into a new workbook when its workbook's structure
        /// is protected), unless this operation made its backup already. When the copy fails the user decides whether to go on (OK gives true).</summary>
        public static bool CreateBackup(object owner, string operation, Excel.Worksheet sheet, Icon icon, string productName)
        {
            if (backupOwnerOperation != null && backupOwnerOperation == operation)
                return true;
            bool copied = adxExcelUtils.BackupWorksheet(sheet, true, (book, newWorkbook) => true);
            if (copied)
            {
                backupOwnerOperation = operation;
                return true;
            }
            return Messages.ShowWarning(icon, TL.messages.ErrorCopyWorksheetFormat1, productName, MessageBoxButtons.OKCancel) == DialogResult.OK;
        }
    }
}
