// Stand-in for the maker's library forms manager (AdxHelper.FormsManager): shows the library's
// own dialogs (about, trial, activation) and disposes the ones still alive when the add-in ends.
// Stand-in-only test hook: when FormsManager.DialogHandler is set, it gets the dialog instead of
// ShowDialog and its result is the user's answer.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AdxHelper
{
    public static class FormsManager
    {
        private static readonly List<Form> forms = new List<Form>();

        /// <summary>Stand-in-only test hook: receives each library dialog instead of ShowDialog.</summary>
        public static Func<Form, DialogResult> DialogHandler;

        /// <summary>Shows a library dialog modally and keeps it known until it is disposed.</summary>
        public static DialogResult ShowDialog(Form form, IWin32Window owner)
        {
            lock (forms)
                forms.Add(form);
            form.Disposed += (sender, e) => { lock (forms) forms.Remove((Form)sender); };
            if (DialogHandler != null)
                return DialogHandler(form);
            return owner != null ? form.ShowDialog(owner) : form.ShowDialog();
        }

        /// <summary>Disposes every library dialog that is still alive.</summary>
        public static void DisposeStatic()
        {
            Form[] alive;
            lock (forms)
                alive = forms.ToArray();
            foreach (Form form in alive)
                if (!form.IsDisposed)
                    form.Dispose();
        }
    }
}
