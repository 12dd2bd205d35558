/*
 * Defines a progress-indicator contract: settable range bounds, current position and step size,
 * plus a PerformStep operation whose behaviour each implementer supplies.
 */
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

using AblebitsSP;
using XLMergeTables.Classes;
using XLMergeTables.Actions;

namespace XLMergeTables.Classes
{
public interface IProgressControl
{
    int Minimum { get; set; }
    int Maximum { get; set; }
    int Position { get; set; }
    int Step { get; set; }
    void PerformStep(); 
}
}
