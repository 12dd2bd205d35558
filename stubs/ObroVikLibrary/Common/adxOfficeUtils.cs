// Stand-in for the maker's library Office version checks (ObroVik.AddIns.Common.adxOfficeUtils).
using ObroVik.AddIns.Common.XL;
using ObroVik.MSO;
using TL = ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Common
{
    public static class adxOfficeUtils
    {
        /// <summary>The oldest Excel the add-ins run in: Excel 2000.</summary>
        private const float OldestSupportedVersion = 9;

        /// <summary>True when the host Excel's version is known and not older than Excel 2000;
        /// otherwise shows the message and gives false.</summary>
        public static bool CheckSupportedOfficeVersion(ADXAddinModule module, string productName, string message)
        {
            adxExcelApplication excel = adxExcelUtils.Application;
            if (excel != null && excel.appVersion >= OldestSupportedVersion)
                return true;
            Messages.ShowWarning(message, productName);
            return false;
        }

        public static string GetNotSupportedVersionMessage(string productName, string version)
        {
            return string.Format(TL.messages.NotSupportVersionFormat, productName, version);
        }
    }
}
