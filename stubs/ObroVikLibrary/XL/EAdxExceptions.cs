// Stand-in for the maker's library add-in exceptions (ObroVik.AddIns.Common.XL.EAdxExcelAddinException
// and its kinds): what an add-in throws to stop an action, with or without a message to the user.
using System;

namespace ObroVik.AddIns.Common.XL
{
    /// <summary>An add-in action failed.</summary>
    public class EAdxExcelAddinException : Exception
    {
        public EAdxExcelAddinException(string message) : base(message)
        {
        }
    }

    /// <summary>The action stops and the message tells the user why.</summary>
    public class EAdxExcelAddinWarning : EAdxExcelAddinException
    {
        public EAdxExcelAddinWarning(string message) : base(message)
        {
        }
    }

    /// <summary>The user stopped the action; nothing is shown.</summary>
    public class EAdxExcelAddinAbortException : EAdxExcelAddinException
    {
        public EAdxExcelAddinAbortException() : base("The action was stopped.")
        {
        }
    }

    /// <summary>A helper of the library failed; ErrorCode says how (InvalidAddress: the text is
    /// not a valid range address).</summary>
    public class EAdxExcelUtilsException : EAdxExcelAddinException
    {
        public const int InvalidAddress = 3;

        public EAdxExcelUtilsException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}
