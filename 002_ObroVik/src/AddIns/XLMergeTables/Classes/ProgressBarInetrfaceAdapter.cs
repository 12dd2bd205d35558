/*
 * Adapts a DevExpress ProgressBarControl to the IProgressControl interface. Every member forwards
 * straight to the wrapped control and keeps no state of its own, so values read back are always
 * the control's current values.
 */
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.XLMergeTables.Classes
{
    internal class ProgressBarInetrfaceAdapter : IProgressControl
    {
    	/// <summary>
    	/// The control passed to the constructor; all reads and writes go through it.
    	/// </summary>
    	private ProgressBarControl progressBar;
    	
    	public ProgressBarInetrfaceAdapter(ProgressBarControl AProgressBar)
    	{
    		progressBar = AProgressBar;
    	}
    	
        public int Minimum
        {
            get { return progressBar.Properties.Minimum; }
            set { progressBar.Properties.Minimum = value; }
        }

        public int Maximum
        {
            get { return progressBar.Properties.Maximum; }
            set { progressBar.Properties.Maximum = value; }
        }

        /// <summary>
        /// Position lives on the control itself, while Minimum, Maximum and Step live on its
        /// Properties object.
        /// </summary>
        public int Position
        {
            get { return progressBar.Position; }
            set { progressBar.Position = value; }
        }

        public int Step
        {
            get { return progressBar.Properties.Step; }
            set { progressBar.Properties.Step = value; }
        }

        /// <summary>
        /// Advances the wrapped control's position by the Step value set on its Properties.
        /// </summary>
        public void PerformStep()
        {
            progressBar.PerformStep();
        }
    }
}
