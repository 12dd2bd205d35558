/*
 * Singleton that holds the wizard's settings and persists them in the registry under
 * AddinManager.OptionsKey. The private constructor runs Load, which assigns built-in defaults and
 * then overrides each value with its stored counterpart. Save writes the same keys back and runs
 * on the add-in finalize event and from the finalizer. Enums are stored as ints and colors as ARGB
 * ints.
 */
using System.Drawing;
using System.Runtime.InteropServices;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.XLMergeTables
{
	/// <summary>
	/// Class Options
	/// </summary>
	[ComVisible(false)]
	class Options
	{
		#region Data
		internal bool BackupChecked { get; set; }
		internal AutoBackupActions BackupAction { get; set; }
		internal bool MasterTableHasHeader { get; set; }
		internal bool LookupTableHasHeader { get; set; }
		internal bool AddNewRowsToTheEnd { get; set; }
		internal bool AddDuplicateRows { get; set; }
		internal bool AddDuplicateRowsToTheEnd { get; set; }
		internal bool AddStatusColumn { get; set; }
		internal bool UpdateOnlyEmptyCells { get; set; }
		internal bool UpdateIfLookupContainsData { get; set; }
		internal bool SetColorOfUpdatedCells { get; set; }
		internal bool SetColorForAdditionalRows { get; set; }
		internal bool AllUpdatingColumnsWarning { get; set; }
		internal bool CaseSensitiveMatch { get; set; }
		internal bool FirstStart { get; set; }
		internal bool BackupWarning { get; set; }
		internal bool CheckForUpdatesAtStartup { get; set; }
		internal bool UpdateWhenOkClicked { get; set; }
		internal bool CheckOnlyRelease { get; set; }
		
		internal string CultureName { get; set; }
		internal Color UpdatedValuesColor { get; set; }
		internal Color AdditionalRowsColor { get; set; }
		#endregion

		/// <summary>
		/// The static initializer creates the instance, and so reads the registry, on first access
		/// to Options; it depends on the product name behind AddinManager.OptionsKey.
		/// </summary>
		private static Options instance = new Options();
		internal static Options Instance
		{
			get
			{
				return instance;
			}
		}

		#region Constructor
		private Options()
		{
			Load();
		}

		/// <summary>
		/// Writes the settings again when the object is finalized, in addition to the save made in
		/// AddinManager's finalize handler.
		/// </summary>
		~Options()
		{
			Save();
		}

		#endregion

		#region Members
		/// <summary>
		/// Defaults are assigned first, and each registry read then passes the current value as its
		/// fallback, so a missing entry keeps the default. For example, with no
		/// "CaseSensitiveMatch" value the setting stays false.
		/// </summary>
		public void Load()
		{
			BackupChecked = true;
			BackupAction = AutoBackup.DefaultAutoBackupAction;
			MasterTableHasHeader = true;
			LookupTableHasHeader = true;
			AddNewRowsToTheEnd = true;
			AddDuplicateRows = false;
			AddDuplicateRowsToTheEnd = false;
			AddStatusColumn = true;
			UpdateOnlyEmptyCells = false;
			UpdateIfLookupContainsData = false;
			SetColorOfUpdatedCells = true;
			SetColorForAdditionalRows = true;
			AllUpdatingColumnsWarning = true;
			CaseSensitiveMatch = false;
			BackupWarning = true;
			FirstStart = true;
			CheckForUpdatesAtStartup = true;
			UpdateWhenOkClicked = false;

			UpdatedValuesColor = Color.SkyBlue;
			AdditionalRowsColor = Color.SkyBlue;
		
			CultureName = "en-US";

			BackupChecked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupChecked", BackupChecked);
			// The stored int is cast back to AutoBackupActions; the fallback is
			// AutoBackup.DefaultAutoBackupAction cast to int.
			BackupAction = (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BackupAction", (int)AutoBackup.DefaultAutoBackupAction);
			AddNewRowsToTheEnd = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddNewRowsToTheEnd", AddNewRowsToTheEnd);
			AddDuplicateRows = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddDuplicateRows", AddDuplicateRows);
			AddDuplicateRowsToTheEnd = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddDuplicateRowsToTheEnd", AddDuplicateRowsToTheEnd);
			AddStatusColumn = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AddStatusColumn", AddStatusColumn);
			UpdateOnlyEmptyCells = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateOnlyEmptyCells", UpdateOnlyEmptyCells);
			UpdateIfLookupContainsData = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateIfLookupContainsData", UpdateIfLookupContainsData);
			SetColorOfUpdatedCells = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SetColorOfUpdatedCells", SetColorOfUpdatedCells);
			SetColorForAdditionalRows = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SetColorForAdditionalRows", SetColorForAdditionalRows);
			AllUpdatingColumnsWarning = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "AllUpdatingColumnsWarning", AllUpdatingColumnsWarning);
			CaseSensitiveMatch = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CaseSensitiveMatch", CaseSensitiveMatch);
			BackupWarning = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupWarning", BackupWarning);
			FirstStart = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", FirstStart);
			
			// ToArgb packs alpha and RGB into one int, and FromArgb rebuilds the color. The result
			// is not a named color, so it compares unequal to Color.SkyBlue even when the ARGB
			// value is the same.
			UpdatedValuesColor = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "UpdatedValuesColor", UpdatedValuesColor.ToArgb()));
			AdditionalRowsColor = Color.FromArgb(adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "AdditionalRowsColor", AdditionalRowsColor.ToArgb()));
			
			CheckForUpdatesAtStartup = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", CheckForUpdatesAtStartup);
			UpdateWhenOkClicked = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", UpdateWhenOkClicked);
			CheckOnlyRelease = adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", CheckOnlyRelease);

			// Falls back to "en-US" when no culture name is stored.
			CultureName = adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "CultureName", CultureName);
		}

		/// <summary>
		/// Uses the same key names as Load, so a Save followed by a Load restores these values;
		/// BackupAction is written as an int and both colors as ARGB ints.
		/// </summary>
		public void Save()
		{
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupChecked", BackupChecked);
			adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BackupAction", (int)BackupAction);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddNewRowsToTheEnd", AddNewRowsToTheEnd);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddDuplicateRows", AddDuplicateRows);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddDuplicateRowsToTheEnd", AddDuplicateRowsToTheEnd);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AddStatusColumn", AddStatusColumn);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateOnlyEmptyCells", UpdateOnlyEmptyCells);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateIfLookupContainsData", UpdateIfLookupContainsData);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SetColorOfUpdatedCells", SetColorOfUpdatedCells);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SetColorForAdditionalRows", SetColorForAdditionalRows);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "AllUpdatingColumnsWarning", AllUpdatingColumnsWarning);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CaseSensitiveMatch", CaseSensitiveMatch);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupWarning", BackupWarning);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", FirstStart);
			
			adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "UpdatedValuesColor", UpdatedValuesColor.ToArgb());
			adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "AdditionalRowsColor", AdditionalRowsColor.ToArgb());
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", CheckForUpdatesAtStartup);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", UpdateWhenOkClicked);
			adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", CheckOnlyRelease);

			adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "CultureName", CultureName);
		}

		#endregion
	}
}
