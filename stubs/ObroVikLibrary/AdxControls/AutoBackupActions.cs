// Stand-in for the maker's library auto-backup choices (ObroVik.AddIns.AdxControls.AutoBackupActions):
// what the automatic backup copies before an add-in changes a worksheet.
namespace ObroVik.AddIns.AdxControls
{
    public enum AutoBackupActions
    {
        baNone,
        baBackupSheet,
        baBackupBook
    }
}
