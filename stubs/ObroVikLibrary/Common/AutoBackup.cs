// Stand-in for the maker's library automatic backup (ObroVik.AddIns.Common.AutoBackup). The library
// remembers which operation made the last automatic backup; no code built here makes one, so there
// is nothing to remember or forget.
namespace ObroVik.AddIns.Common
{
    public static class AutoBackup
    {
        /// <summary>Forgets which operation made the last backup (none is ever made here).</summary>
        public static void ClearBackupOwnerOperation()
        {
        }
    }
}
