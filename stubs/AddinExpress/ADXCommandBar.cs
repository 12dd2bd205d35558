// Stand-in for the add-in framework's (ObroVik.MSO) command-bar components (Excel 2003 menus and toolbars): command
// bar, popup and button. The host (stubs/ExcelHost) shows them and calls PerformClick.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.MSO
{
	public delegate void ADXClick_EventHandler(object sender);

	public enum ADXMsoButtonStyle { adxMsoButtonAutomatic }

	public class ADXCommandBar : Component
	{
		private readonly List<ADXCommandBarControl> controls = new List<ADXCommandBarControl>();

		public ADXCommandBar(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		public string CommandBarName { get; set; }
		public string CommandBarTag { get; set; }
		public ADXOfficeHostApp SupportedApps { get; set; }
		public int UpdateCounter { get; set; }

		public List<ADXCommandBarControl> Controls
		{
			get { return controls; }
		}
	}

	public abstract class ADXCommandBarControl : Component
	{
		protected ADXCommandBarControl(IContainer container)
		{
			Visible = true;
			Enabled = true;
			if (container != null)
				container.Add(this);
		}

		/// <summary>
		/// Setting these only stores the value in this stub; the framework's control passes it on
		/// to the Office command-bar control it wraps.
		/// </summary>
		public string Caption { get; set; }
		public string ControlTag { get; set; }
		public int UpdateCounter { get; set; }
		public bool Visible { get; set; }
		public bool Enabled { get; set; }
		public bool BeginGroup { get; set; }
	}

	public class ADXCommandBarPopup : ADXCommandBarControl
	{
		private readonly List<ADXCommandBarControl> controls = new List<ADXCommandBarControl>();

		public ADXCommandBarPopup(IContainer container) : base(container)
		{
		}

		public int AfterID { get; set; }

		public List<ADXCommandBarControl> Controls
		{
			get { return controls; }
		}
	}

	public class ADXCommandBarButton : ADXCommandBarControl
	{
		public ADXCommandBarButton(IContainer container) : base(container)
		{
		}

		public int Image { get; set; }
		public ImageList ImageList { get; set; }
		public Color ImageTransparentColor { get; set; }
		public ADXMsoButtonStyle Style { get; set; }
		public string TooltipText { get; set; }
		public string ShortcutText { get; set; }

		public event ADXClick_EventHandler Click;

		/// <summary>Stand-in only: clicks the button as a user would. A hidden or disabled button
		/// does nothing.</summary>
		public void PerformClick()
		{
			if (Visible && Enabled && Click != null)
				Click(this);
		}
	}
}
