// Stand-in for the maker's library licence check (ObroVik.AddIns.Common.AdxThreadInfoCheck and
// DisplayModeParameters). The check always refuses: it shows the product's refusal (the trial
// form) and returns false. No setting, date or flag passes it.

namespace ObroVik.AddIns.Common
{
    /// <summary>Where the licence dialogs would keep their display settings (none are kept here).</summary>
    public class DisplayModeParameters
    {
        public DisplayModeParameters(string registryKey)
        {
        }

        public static DisplayModeParameters Instance { get; set; }
    }

    public class AdxThreadInfoCheck
    {
        public enum DialogueMode
        {
            /// <summary>Shows the trial / buy form.</summary>
            Form
        }

        /// <summary>A check for a single product or for the whole collection: both refuse.</summary>
        public AdxThreadInfoCheck(bool isCollection)
        {
        }

        /// <summary>Runs the check in the given dialogue mode. Always refuses.</summary>
        public bool Execute(AdxThreadInfoProperties properties, DialogueMode mode, DisplayModeParameters parameters, bool ownerIsExcel)
        {
            using (AdxThreadInfo info = new AdxThreadInfo(properties))
            {
                info.ShowTrialForm();
                return Passed(info);
            }
        }

        /// <summary>The check before a feature runs. Always refuses.</summary>
        public bool Execute(AdxThreadInfoProperties properties, global::AddIns.Templates.Statistic.Statistic statistic)
        {
            using (AdxThreadInfo info = new AdxThreadInfo(properties))
            {
                info.ShowTrialForm();
                return Passed(info);
            }
        }

        /// <summary>The check before about / help. Always refuses; skip tells the caller to stop.</summary>
        public bool Execute(AdxThreadInfo info, out bool skip)
        {
            info.ShowTrialForm();
            skip = !Passed(info);
            return !skip;
        }

        // A registered and activated copy would pass; the stand-in has none.
        private static bool Passed(AdxThreadInfo info)
        {
            return info.RegisteredVersion && info.ActivatedVersion;
        }
    }
}
