// Stand-in for the maker's library message boxes (ObroVik.AddIns.Common.Messages): shows a
// MessageBox-like dialog and returns the user's answer. Stand-in-only test hook: when
// Messages.Handler is set it answers instead of the dialog.
using System;
using System.Drawing;
using System.Windows.Forms;
using TL = ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Common
{
    /// <summary>One message about to be shown; what the test hook receives.</summary>
    public class MessageInfo
    {
        public string Text { get; internal set; }
        public string Caption { get; internal set; }
        public MessageBoxButtons Buttons { get; internal set; }
        public MessageBoxIcon Icon { get; internal set; }
        /// <summary>Text of the "do not show again" box, or null when the message has none.</summary>
        public string CheckText { get; internal set; }
        /// <summary>State of that box; the handler may change it.</summary>
        public bool Checked { get; set; }
    }

    public static class Messages
    {
        /// <summary>Stand-in-only test hook: when set, it is called instead of showing the dialog
        /// and its result is the user's answer.</summary>
        public static Func<MessageInfo, DialogResult> Handler;

        public static DialogResult ShowInformation(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowInformation(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowInformation(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.Information);
        }

        public static DialogResult ShowWarning(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowWarning(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowWarning(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowWarning(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, string checkText, ref bool isChecked)
        {
            return Show(owner, null, text, caption, buttons, MessageBoxIcon.Warning, checkText, ref isChecked);
        }

        /// <summary>A warning whose dialog carries the product's icon.</summary>
        public static DialogResult ShowWarning(Icon icon, string text, string caption)
        {
            return ShowWarning(icon, text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult ShowWarning(Icon icon, string text, string caption, MessageBoxButtons buttons)
        {
            bool isChecked = false;
            return Show(null, icon, text, caption, buttons, MessageBoxIcon.Warning, null, ref isChecked);
        }

        public static DialogResult ShowError(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowQuestion(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.Question);
        }

        internal static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            bool isChecked = false;
            return Show(owner, null, text, caption, buttons, icon, null, ref isChecked);
        }

        private static DialogResult Show(IWin32Window owner, Icon formIcon, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string checkText, ref bool isChecked)
        {
            MessageInfo info = new MessageInfo();
            info.Text = text;
            info.Caption = caption;
            info.Buttons = buttons;
            info.Icon = icon;
            info.CheckText = checkText;
            info.Checked = isChecked;
            DialogResult result;
            if (Handler != null)
            {
                result = Handler(info);
            }
            else
            {
                using (MessageForm form = new MessageForm(info))
                {
                    if (formIcon != null)
                        form.Icon = formIcon;
                    form.ShowIcon = formIcon != null;
                    result = owner != null ? form.ShowDialog(owner) : form.ShowDialog();
                    info.Checked = form.Checked;
                }
            }
            isChecked = info.Checked;
            return result;
        }

        /// <summary>The dialog: icon, text, the buttons asked for and an optional check box.</summary>
        private class MessageForm : Form
        {
            private CheckBox checkBox;

            public MessageForm(MessageInfo info)
            {
                Text = info.Caption;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MinimizeBox = false;
                MaximizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                Padding = new Padding(12);

                TableLayoutPanel layout = new TableLayoutPanel();
                layout.AutoSize = true;
                layout.ColumnCount = 2;
                layout.Dock = DockStyle.Fill;

                PictureBox picture = new PictureBox();
                picture.Size = new Size(32, 32);
                picture.Image = GetIcon(info.Icon).ToBitmap();
                layout.Controls.Add(picture, 0, 0);

                Label label = new Label();
                label.AutoSize = true;
                label.MaximumSize = new Size(420, 0);
                label.Text = info.Text;
                label.Margin = new Padding(8, 8, 8, 16);
                layout.Controls.Add(label, 1, 0);

                if (info.CheckText != null)
                {
                    checkBox = new CheckBox();
                    checkBox.AutoSize = true;
                    checkBox.Text = info.CheckText;
                    checkBox.Checked = info.Checked;
                    layout.Controls.Add(checkBox, 1, 1);
                }

                FlowLayoutPanel buttons = new FlowLayoutPanel();
                buttons.AutoSize = true;
                buttons.FlowDirection = FlowDirection.RightToLeft;
                buttons.Dock = DockStyle.Fill;
                foreach (DialogResult r in GetResults(info.Buttons))
                {
                    Button button = new Button();
                    button.Text = GetText(r);
                    button.DialogResult = r;
                    buttons.Controls.Add(button);
                    // The leftmost button (OK, Yes, Abort) is the default one.
                    AcceptButton = button;
                    if (CancelButton == null && (r == DialogResult.Cancel || r == DialogResult.No || info.Buttons == MessageBoxButtons.OK))
                        CancelButton = button;
                }
                layout.Controls.Add(buttons, 1, 2);
                Controls.Add(layout);
            }

            public bool Checked
            {
                get { return checkBox != null && checkBox.Checked; }
            }

            private static Icon GetIcon(MessageBoxIcon icon)
            {
                switch (icon)
                {
                    case MessageBoxIcon.Warning: return SystemIcons.Warning;
                    case MessageBoxIcon.Error: return SystemIcons.Error;
                    case MessageBoxIcon.Question: return SystemIcons.Question;
                    default: return SystemIcons.Information;
                }
            }

            // Right-to-left flow: the first result is the rightmost button.
            private static DialogResult[] GetResults(MessageBoxButtons buttons)
            {
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: return new[] { DialogResult.Cancel, DialogResult.OK };
                    case MessageBoxButtons.YesNo: return new[] { DialogResult.No, DialogResult.Yes };
                    case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes };
                    case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Cancel, DialogResult.Retry };
                    case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort };
                    default: return new[] { DialogResult.OK };
                }
            }

            private static string GetText(DialogResult result)
            {
                switch (result)
                {
                    case DialogResult.Cancel: return TL.ui.btnCancel;
                    case DialogResult.Yes: return TL.ui.btnYes;
                    case DialogResult.No: return TL.ui.btnNo;
                    default: return result == DialogResult.OK ? TL.ui.btnOK : result.ToString();
                }
            }
        }
    }
}
