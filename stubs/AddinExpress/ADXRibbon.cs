// Stand-in for the add-in framework's (ObroVik.MSO) ribbon components: tab, group, box and button. They hold what
// the add-in sets; the host (stubs/ExcelHost) shows them as buttons and calls PerformClick.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.MSO
{
	public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

	[System.Flags]
	public enum ADXRibbons { msrExcelWorkbook = 524288 }

	public enum ADXRibbonXControlSize
	{
		// 0, a size not set, is the regular size
		adxRibbonXControlSizeLarge = 1,
		RibbonControlSizeLarge = adxRibbonXControlSizeLarge
	}

	/// <summary>The ribbon control passed to a click handler.</summary>
	public interface IRibbonControl
	{
	}

	public interface IADXRibbonComponent
	{
		bool Enabled { get; set; }
	}

	public abstract class ADXRibbonComponent : Component, IADXRibbonComponent
	{
		protected ADXRibbonComponent(IContainer container)
		{
			Visible = true;
			Enabled = true;
			if (container != null)
				container.Add(this);
		}

		public string Id { get; set; }
		public string Caption { get; set; }
		public string KeyTip { get; set; }
		public bool Visible { get; set; }
		public bool Enabled { get; set; }
		public bool Shared { get; set; }
		public ADXRibbons Ribbons { get; set; }
		public Icon Glyph { get; set; }
		public int Image { get; set; }
		public ImageList ImageList { get; set; }
		public Color ImageTransparentColor { get; set; }
		public string InsertAfterId { get; set; }
		public string InsertBeforeId { get; set; }
	}

	/// <summary>A ribbon component holding others (tab, group, box).</summary>
	public abstract class ADXRibbonContainer : ADXRibbonComponent
	{
		private readonly List<ADXRibbonComponent> controls = new List<ADXRibbonComponent>();

		protected ADXRibbonContainer(IContainer container) : base(container)
		{
		}

		public List<ADXRibbonComponent> Controls
		{
			get { return controls; }
		}
	}

	public class ADXRibbonTab : ADXRibbonContainer
	{
		public ADXRibbonTab(IContainer container) : base(container)
		{
		}
	}

	public class ADXRibbonGroup : ADXRibbonContainer
	{
		public ADXRibbonGroup(IContainer container) : base(container)
		{
		}
	}

	public class ADXRibbonBox : ADXRibbonContainer
	{
		public ADXRibbonBox(IContainer container) : base(container)
		{
		}
	}

	public class ADXRibbonButton : ADXRibbonComponent
	{
		public ADXRibbonButton(IContainer container) : base(container)
		{
		}

		public ADXRibbonXControlSize Size { get; set; }
		public string ScreenTip { get; set; }
		public string SuperTip { get; set; }

		public event ADXRibbonOnAction_EventHandler OnClick;

		/// <summary>Stand-in only: clicks the button as a user would. A hidden or disabled button
		/// does nothing.</summary>
		public void PerformClick()
		{
			if (Visible && Enabled && OnClick != null)
				OnClick(this, new RibbonControl(), false);
		}

		private class RibbonControl : IRibbonControl
		{
		}
	}
}
