// Stand-in for Excel's InputBox: a small dialog asking for a range address.
using System.Drawing;
using System.Windows.Forms;

namespace ExcelHost
{
	public static class InputBoxDialog
	{
		/// <summary>Returns the text typed, or null on Cancel.</summary>
		public static string Ask(string prompt, string title, string defaultText)
		{
			using (Form form = new Form())
			{
				Label label = new Label { Text = prompt, Location = new Point(10, 10), Size = new Size(360, 40) };
				TextBox text = new TextBox { Text = defaultText ?? "", Location = new Point(10, 55), Width = 360 };
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(214, 90) };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(295, 90) };
				form.Text = string.IsNullOrEmpty(title) ? "Input" : title;
				form.ClientSize = new Size(380, 125);
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.Controls.AddRange(new Control[] { label, text, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				// Cancel gives null here; Excel's Application.InputBox gives False instead.
				return form.ShowDialog(Form.ActiveForm) == DialogResult.OK ? text.Text : null;
			}
		}
	}
}
