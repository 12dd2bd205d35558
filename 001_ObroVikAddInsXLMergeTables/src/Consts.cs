/*
 * Holds the add-in's shared constants and builds the thread-info properties that MtwWizard's
 * toolbar and About handlers pass to AdxThreadInfo. Each call to GetThreadInfoProperties returns a
 * new object, which callers dispose through a using block.
 */
namespace ObroVik.AddIns.XLMergeTables
{
    using System;
    using System.Drawing;
    using ObroVik.AddIns.Common;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Security.Cryptography;

    class Consts
    {
        /// <summary>
        /// Builds a new object on every call. It is initialised with the loader thread type, the
        /// localized resource manager and the executing assembly.
        /// </summary>
        public static AdxThreadInfoProperties GetThreadInfoProperties() {
            AdxThreadInfoProperties props = new AdxThreadInfoProperties();
            props.Init(typeof(AdxMTWLoader.MTWThreadClass),
                Localization.strings.ResourceManager,
                null,
                Assembly.GetExecutingAssembly());
            return props;
        }

        public const bool isCollecton = false;
        public static Color FrameColor = Color.FromArgb(173, 173, 173);
        internal static string SettingsFileName = "Settings.cnf";        
        internal const string BackupSheetName = "Merge Backup";
        public const string RegistryKeyValue = "CounterMTW";
        public const string LinkBuyPage = "https://www.vendor.example/go.php?to=mtw15ev02&label=";        
        public const int TRIAL_MIN_DAYS_LEFT = 1;
        public const int ProgressMaxValue = 100000;
        public const int HighlightHintInterval = 5000;
        /// <summary>
        /// MtwWizard.UpdateWizard shows this as the "of N" part of its step caption, and its tab
        /// IDs run from 1 to this value.
        /// </summary>
        public const int WizardStepsCount = 6;        
        public const string prPrepareData = "Preparing the table for updating ...";
        public const string prSelectDifferences = "Selecting updates ...";        

        public static Version ProductVersion
        {
            // Read from the assembly that defines Consts, not from the host application.
            get { return typeof(Consts).Assembly.GetName().Version; }
        }
    }
}
