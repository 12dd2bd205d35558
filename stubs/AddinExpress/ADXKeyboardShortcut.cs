// Stand-in for the add-in framework's (ObroVik.MSO) ADXKeyboardShortcut: a key combination ("Ctrl+Shift+M") that runs
// the add-in's Action. The host (stubs/ExcelHost) watches the keys and calls PerformAction.
using System.ComponentModel;

namespace ObroVik.MSO
{
	public delegate void ADXAction_EventHandler(object sender);

	public class ADXKeyboardShortcut : Component
	{
		public ADXKeyboardShortcut(IContainer container)
		{
			Enabled = true;
			if (container != null)
				container.Add(this);
		}

		public bool Enabled { get; set; }
		public string ShortcutText { get; set; }
		public ADXOfficeHostApp SupportedApps { get; set; }

		public event ADXAction_EventHandler Action;

		/// <summary>Stand-in only: the user pressed the keys. A disabled shortcut does nothing.</summary>
		public void PerformAction()
		{
			if (Enabled && Action != null)
				Action(this);
		}
	}
}
