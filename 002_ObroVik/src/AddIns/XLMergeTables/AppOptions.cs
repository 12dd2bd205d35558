/*
 * Holds the add-in's user settings as properties and persists them under one fixed subkey of
 * HKEY_CURRENT_USER. The constructor assigns built-in defaults and then calls Load, so any value
 * found in the registry overrides its default, while a missing value or key leaves the default in
 * place. Save writes the same nine settings back. Defaults supplies Load's fallbacks, and
 * TemporaryOptions keeps a range for the current session only.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables
{
    /// <summary>
    /// Wrapper around Registry controlling options for this add-in
    /// </summary>
    internal class AppOptions
    {
        public bool WorkseetBackupCopy { get; set; }
        public bool AlwaysAskAboutBackup { get; set; }
        
        public bool ChangeUpdatedValuesColor { get; set; }
        public Color UpdatedValuesColor { get; set; }

        public bool UpdateWithNonEmptyValues { get; set; }

        public bool UpdateOnlyEmptyMasterTableValues { get; set; }

        public bool InsertUpdateStatusColumn { get; set; }

        public bool ClearColorOfNonUpdatedCells { get; set; }

        public bool AddNewRowsToTheEnd { get; set; }


        /// <summary>
        /// Not read or written by Load or Save, and not set in the constructor, so it starts false
        /// on every new instance.
        /// </summary>
        public bool ProcessFilteredRowsOnly { get; set; }

        /// <summary>
        /// Fixed at true for every instance, with no registry value behind it.
        /// </summary>
        public readonly bool IgnoreExtraSpaces = true;

        public static readonly RegistryKey RootKey = Registry.CurrentUser;        

        public AppOptions()
        {            
            AlwaysAskAboutBackup = true;

            WorkseetBackupCopy = true;

            ChangeUpdatedValuesColor = false;
            UpdatedValuesColor = Defaults.UpdatedValuesColor;

            UpdateWithNonEmptyValues = false;
            UpdateOnlyEmptyMasterTableValues = false;

            InsertUpdateStatusColumn = true;
            ClearColorOfNonUpdatedCells = false;
            AddNewRowsToTheEnd = true;

            // Must come after the assignments above: Load only overwrites settings when the subkey
            // exists, so on a first run the defaults remain.
            Load();            
        }


        public void Load()
        {
            RegistryKey key = null;

            try
            {
                // Opened read-only; OpenSubKey returns null when the subkey does not exist, which
                // skips every read.
                key = RootKey.OpenSubKey(@"Software\Add-in Express\Merge Tables Wizard for Excel\Options", false);

                if (key != null)
                {
                    // Each GetValue falls back to the matching Defaults constant when the value
                    // name is absent, and Convert.ToBoolean turns a stored DWORD into true for any
                    // nonzero number.
                    AlwaysAskAboutBackup = Convert.ToBoolean(key.GetValue("AlwaysAskAboutBackup", Defaults.AlwaysAskAboutBackup));
        
                    WorkseetBackupCopy = Convert.ToBoolean(key.GetValue("WorkseetBackupCopy", Defaults.WorkseetBackupCopy));
                    
                    ChangeUpdatedValuesColor = Convert.ToBoolean(key.GetValue("ChangeUpdatedValuesColor", Defaults.ChangeUpdatedValuesColor));
                    // The color is kept as a signed ARGB integer, so the stored value must be a
                    // DWORD for this cast; SkyBlue, for example, gives 0xFF87CEEB, a negative
                    // Int32 because alpha 255 sets the top bit.
                    UpdatedValuesColor = Color.FromArgb((Int32)key.GetValue("UpdatedValuesColor", Defaults.UpdatedValuesColor.ToArgb()));

                    UpdateWithNonEmptyValues = Convert.ToBoolean(key.GetValue("UpdateWithNonEmptyValues", Defaults.UpdateWithNonEmptyValues));
                    UpdateOnlyEmptyMasterTableValues = Convert.ToBoolean(key.GetValue("UpdateOnlyEmptyMasterTableValues", Defaults.UpdateOnlyEmptyMasterTableValues));

                    InsertUpdateStatusColumn = Convert.ToBoolean(key.GetValue("InsertUpdateStatusColumn", Defaults.InsertUpdateStatusColumn));
                    ClearColorOfNonUpdatedCells = Convert.ToBoolean(key.GetValue("ClearColorOfNonUpdatedCells", Defaults.ClearColorOfNonUpdatedCells));
                    AddNewRowsToTheEnd = Convert.ToBoolean(key.GetValue("AddNewRowsToTheEnd", Defaults.AddNewRowsToTheEnd));                    
                }                
            }
            finally
            {
                // Closing in finally releases the registry handle even when a read or conversion
                // throws.
                if (key != null)
                {
                    key.Close();
                }
            }
        }


        public void Save()
        {
            RegistryKey key = null;

            try
            {
                // CreateSubKey opens the subkey for writing and creates it, with any missing
                // parent keys, if needed.
                key = RootKey.CreateSubKey(@"Software\Add-in Express\Merge Tables Wizard for Excel\Options", RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (key != null)
                {
                    key.SetValue("AlwaysAskAboutBackup", AlwaysAskAboutBackup, RegistryValueKind.DWord);
                    key.SetValue("WorkseetBackupCopy", WorkseetBackupCopy, RegistryValueKind.DWord);
                    key.SetValue("ChangeUpdatedValuesColor", ChangeUpdatedValuesColor, RegistryValueKind.DWord);
                    // Stored via ToArgb so Load can rebuild the same color with Color.FromArgb.
                    key.SetValue("UpdatedValuesColor", UpdatedValuesColor.ToArgb(), RegistryValueKind.DWord);
                    key.SetValue("UpdateWithNonEmptyValues", UpdateWithNonEmptyValues, RegistryValueKind.DWord);
                    key.SetValue("UpdateOnlyEmptyMasterTableValues", UpdateOnlyEmptyMasterTableValues, RegistryValueKind.DWord);
                    key.SetValue("InsertUpdateStatusColumn", InsertUpdateStatusColumn, RegistryValueKind.DWord);
                    key.SetValue("ClearColorOfNonUpdatedCells", ClearColorOfNonUpdatedCells, RegistryValueKind.DWord);
                    key.SetValue("AddNewRowsToTheEnd", AddNewRowsToTheEnd, RegistryValueKind.DWord);
                }
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }        


        /// <summary>
        /// Fallback values passed to GetValue in Load; they equal what the constructor assigns, so
        /// a setting missing from the registry ends up as on a first run.
        /// </summary>
        private static class Defaults
        {
            public static readonly Color UpdatedValuesColor = Color.SkyBlue;
            
            public const bool AlwaysAskAboutBackup = true;

            public const bool WorkseetBackupCopy = true;
            
            public const bool ChangeUpdatedValuesColor = false;

            public const bool UpdateWithNonEmptyValues = false;

            public const bool UpdateOnlyEmptyMasterTableValues = false;

            public const bool InsertUpdateStatusColumn = true;
            public const bool ClearColorOfNonUpdatedCells = false;
            public const bool AddNewRowsToTheEnd = true;

            public const bool IgnoreExtraSpaces = true;
        }


        /// <summary>
        /// Holds all options values, which do not need to be
        /// stored to the Registry between app sessions
        /// Place all temporary app options here
        /// </summary>
        internal class TemporaryOptions
        {
            /// <summary>
            /// Static, so one range is shared by every AppOptions instance for the life of the
            /// process and is never saved.
            /// </summary>
            public static Excel.Range SecondRangeSave { get; set; }
        }
    }
}
