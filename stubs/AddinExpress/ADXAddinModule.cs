// Stand-in for the add-in framework's (ObroVik.MSO) ADXAddinModule: the add-in module that the Excel host creates.
// The host (stubs/ExcelHost) calls Startup and Shutdown, which fire the module's events in the
// order Excel would, and connect the ADXExcelAppEvents components of the module's container.
using System;
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.MSO
{
	public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
	public delegate void ADXRibbonBeforeLoad_EventHandler(object sender, ADXRibbonBeforeLoadEventArgs e);
	public delegate void OfficeColorSchemeChanged_EventHandler(object sender, OfficeColorScheme theme);

	public enum ADXStartMode { adxSmUser }

	public enum ADXOfficeHostApp { ohaExcel }

	public enum OfficeColorScheme { }

	public class ADXRibbonBeforeLoadEventArgs : EventArgs
	{
	}

	public class ADXAddinModule : Component
	{
		private string registryKey;

		public ADXAddinModule()
		{
			CurrentInstance = this;
		}

		/// <summary>The module created last; the host creates one at a time.</summary>
		public static ADXAddinModule CurrentInstance { get; private set; }

		/// <summary>The Excel application, set by Startup.</summary>
		public object HostApplication { get; private set; }

		/// <summary>Excel's main window (Hwnd, which the host sets to its main form). This is how
		/// the Excel main window (class "XLMAIN") is recognized.</summary>
		public IntPtr NativeWindowHandle
		{
			get
			{
				Excel._Application app = HostApplication as Excel._Application;
				return app == null ? IntPtr.Zero : new IntPtr(app.Hwnd);
			}
		}

		/// <summary>The host is always started by a user.</summary>
		public ADXStartMode StartMode
		{
			get { return ADXStartMode.adxSmUser; }
		}

		public string AddinName { get; set; }
		public string Namespace { get; set; }
		public ADXOfficeHostApp SupportedApps { get; set; }
		public bool HandleShortcuts { get; set; }
		public OfficeColorScheme OfficeColorScheme { get; private set; }

		/// <summary>The add-in's key under HKEY_CURRENT_USER; by default Software\&lt;AddinName&gt;.</summary>
		public string RegistryKey
		{
			get { return registryKey ?? @"Software\" + AddinName; }
			set { registryKey = value; }
		}

		public event ADXEvents_EventHandler AddinInitialize;
		public event ADXEvents_EventHandler AddinStartupComplete;
		public event ADXEvents_EventHandler AddinFinalize;
		public event ADXRibbonBeforeLoad_EventHandler OnRibbonBeforeLoad;
		public event OfficeColorSchemeChanged_EventHandler OfficeColorSchemeChanged;

		/// <summary>Holds the module's components (ribbon, command bars, events).</summary>
		public virtual IContainer GetContainer()
		{
			return Container;
		}

		public virtual void UninstallControls()
		{
		}

		/// <summary>There is no registry of COM add-ins here: registering does nothing.</summary>
		public static void ADXRegister(Type t)
		{
		}

		public static void ADXUnregister(Type t)
		{
		}

		/// <summary>Stand-in only, called by the host: connects the module to Excel and fires
		/// AddinInitialize, OnRibbonBeforeLoad and AddinStartupComplete.</summary>
		public void Startup(object hostApplication)
		{
			HostApplication = hostApplication;
			foreach (ADXExcelAppEvents events in Components<ADXExcelAppEvents>())
				events.Connect(hostApplication as Excel.Application);
			if (AddinInitialize != null)
				AddinInitialize(this, EventArgs.Empty);
			if (OnRibbonBeforeLoad != null)
				OnRibbonBeforeLoad(this, new ADXRibbonBeforeLoadEventArgs());
			if (AddinStartupComplete != null)
				AddinStartupComplete(this, EventArgs.Empty);
		}

		/// <summary>Stand-in only, called by the host when Excel closes: fires AddinFinalize, then
		/// disconnects the Excel events.</summary>
		public void Shutdown()
		{
			if (AddinFinalize != null)
				AddinFinalize(this, EventArgs.Empty);
			foreach (ADXExcelAppEvents events in Components<ADXExcelAppEvents>())
				events.Disconnect();
		}

		/// <summary>Stand-in only: the module's components of one kind (the host shows them).</summary>
		public T[] Components<T>() where T : class
		{
			System.Collections.Generic.List<T> found = new System.Collections.Generic.List<T>();
			IContainer container = GetContainer();
			if (container != null)
			{
				foreach (IComponent component in container.Components)
				{
					T item = component as T;
					if (item != null)
						found.Add(item);
				}
			}
			return found.ToArray();
		}
	}
}
