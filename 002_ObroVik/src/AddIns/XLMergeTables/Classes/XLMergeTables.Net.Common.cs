/*
 * Declares IProgressControl, which exposes Minimum, Maximum, Position and Step as read-write
 * integers, plus a parameterless PerformStep.
 */
namespace ObroVik.AddIns.XLMergeTables.Classes
{
    #region Used Namespaces


    using System.Security.Permissions;
    using System.Windows.Forms;

    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.Common.XL;
    using ObroVik.AddIns.XLMergeTables.Forms;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;
    #endregion

    internal interface IProgressControl
    {
        int Minimum { get; set; }
        int Maximum { get; set; }
        int Position { get; set; }
        int Step { get; set; }

        /// <summary>
        /// Takes no arguments and returns nothing, so any change is seen through Position.
        /// </summary>
        void PerformStep();
    }
}
