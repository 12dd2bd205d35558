// Stand-in for the maker's library error handler (ObroVik.AddIns.Common.ErrorExHandler): writes the
// exception to the library's error log.
using System;

namespace ObroVik.AddIns.Common
{
    public static class ErrorExHandler
    {
        private static readonly Logger logger = new Logger(null, null, false, true);

        /// <summary>Logs the exception; the callers pass silent, so nothing is shown.</summary>
        public static void process(Exception ex, bool silent)
        {
            logger.AddException("ErrorExHandler", ex);
        }
    }
}
