// Stand-in for the maker's library add-in helpers (ObroVik.AddIns.Common.adxAddinUtils).
using System;
using System.Globalization;
using System.Windows.Forms;
using ObroVik.MSO;

namespace ObroVik.AddIns.Common
{
    public static class adxAddinUtils
    {
        /// <summary>The culture of the add-in's texts: the user's UI culture.</summary>
        public static CultureInfo AddinCulture
        {
            get { return CultureInfo.CurrentUICulture; }
        }

        /// <summary>Switches the module's keyboard shortcuts on.</summary>
        public static void SwitchShortCutsStatus(ADXAddinModule module)
        {
            module.HandleShortcuts = true;
        }

        /// <summary>The first open form of the process that the test accepts; null when none does.</summary>
        public static Form FindOpenAddinForm(Func<Form, bool> test)
        {
            foreach (Form form in Application.OpenForms)
                if (test(form))
                    return form;
            return null;
        }
    }
}
