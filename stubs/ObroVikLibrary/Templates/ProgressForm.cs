// Stand-in for the maker's library progress dialog (ObroVik.AddIns.Templates.ProgressForm and
// ProgressValueArgs): runs the work on a worker thread while a modal dialog shows its text and
// position, with a Cancel button the work polls; the dialog closes when the work ends.
using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Templates
{
    /// <summary>What the work and the dialog share: the position, the text and the cancel request.</summary>
    public class ProgressValueArgs : EventArgs
    {
        private volatile int maxValue = 100;
        private volatile int position;
        private volatile string text = string.Empty;
        private volatile bool cancel;

        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public int Position
        {
            get { return position; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>Set when the user asked to stop; the work polls it.</summary>
        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }

        public void UpdatePosition(int value)
        {
            position = value;
        }
    }

    public class ProgressForm : Form
    {
        private readonly ProgressValueArgs args;
        private readonly Label label = new Label();
        private readonly ProgressBar bar = new ProgressBar();
        private readonly Button cancelButton = new Button();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private volatile bool done;

        private ProgressForm(ProgressValueArgs args, string caption)
        {
            this.args = args;
            Text = string.IsNullOrEmpty(caption) ? ui.ProgressCaption : caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 110);
            label.SetBounds(12, 12, 356, 20);
            label.Text = ui.ProgressCaption;
            bar.SetBounds(12, 38, 356, 20);
            cancelButton.Text = ui.btnCancel;
            cancelButton.SetBounds(282, 72, 86, 26);
            cancelButton.Click += (sender, e) => { args.Cancel = true; cancelButton.Enabled = false; };
            Controls.AddRange(new Control[] { label, bar, cancelButton });
            timer.Interval = 50;
            timer.Tick += OnTick;
        }

        /// <summary>Runs action(args) on a worker thread behind the modal dialog (or directly when
        /// the dialog is not to be seen). OK when the work ran to its end, Cancel when the user
        /// stopped it. An exception of the work is thrown again here.</summary>
        public static DialogResult DialogExecuteThread(Action<ProgressValueArgs> action, bool visible, IWin32Window owner, string skinName, string caption)
        {
            ProgressValueArgs args = new ProgressValueArgs();
            if (!visible)
            {
                action(args);
                return args.Cancel ? DialogResult.Cancel : DialogResult.OK;
            }
            Exception error = null;
            using (ProgressForm form = new ProgressForm(args, caption))
            {
                Thread worker = new Thread(() =>
                {
                    try
                    {
                        action(args);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        form.done = true;
                    }
                });
                worker.IsBackground = true;
                form.Shown += (sender, e) => { worker.Start(); form.timer.Start(); };
                if (owner != null)
                    form.ShowDialog(owner);
                else
                    form.ShowDialog();
                if (worker.IsAlive)
                    worker.Join();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return args.Cancel ? DialogResult.Cancel : DialogResult.OK;
        }

        private void OnTick(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(args.Text))
                label.Text = args.Text;
            bar.Maximum = Math.Max(1, args.MaxValue);
            bar.Value = Math.Max(0, Math.Min(bar.Maximum, args.Position));
            if (done)
            {
                timer.Stop();
                DialogResult = args.Cancel ? DialogResult.Cancel : DialogResult.OK;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The dialog stays until the work has ended; closing it asks the work to stop.
            if (!done)
            {
                args.Cancel = true;
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
