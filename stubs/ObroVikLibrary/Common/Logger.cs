// Stand-in for the maker's library logger (ObroVik.AddIns.Common.Logger): appends the add-in's
// errors to <local application data>/ObroVik/<product>/error.log.
using System;
using System.IO;

namespace ObroVik.AddIns.Common
{
    public class Logger
    {
        private readonly string productName;
        private readonly string version;
        private readonly bool enabled;
        private readonly string logFileName;

        public Logger(string productName, string version, bool isCollection, bool enabled)
        {
            this.productName = string.IsNullOrEmpty(productName) ? "AddIn" : productName;
            this.version = version;
            this.enabled = enabled;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObroVik");
            logFileName = Path.Combine(Path.Combine(folder, isCollection ? "Collection" : this.productName), "error.log");
        }

        /// <summary>Writes one entry: time, product and version, where it happened and the exception.</summary>
        public void AddException(string place, Exception ex)
        {
            if (!enabled)
                return;
            string entry = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2} {3}: {4}{5}",
                DateTime.Now, productName, version, place, ex, Environment.NewLine);
            lock (this)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(logFileName));
                File.AppendAllText(logFileName, entry);
            }
        }
    }
}
