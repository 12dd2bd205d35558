// Stand-in for Excel loading a COM add-in: creates the add-in module of an assembly the way the
// add-in loader would, starts it, and closes it. Tests use it to drive the add-in without a window.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
	public static class Host
	{
		/// <summary>The public ADXAddinModule class with a [ProgId] in the assembly; with several,
		/// the one whose ProgId is given. Assemblies asked for by name (such as a resource reader)
		/// are also looked for in the add-in's folder.</summary>
		public static Type FindModuleType(string assemblyPath, string progId)
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(assemblyPath));
			AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
			{
				string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
				return File.Exists(file) ? Assembly.LoadFrom(file) : null;
			};
			Assembly assembly = Assembly.LoadFrom(assemblyPath);
			Type[] modules = assembly.GetExportedTypes()
				.Where(t => typeof(ADXAddinModule).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<ProgIdAttribute>() != null)
				.Where(t => progId == null || t.GetCustomAttribute<ProgIdAttribute>().Value == progId)
				.ToArray();
			if (modules.Length != 1)
				throw new InvalidOperationException(string.Format("{0} add-in modules{1} in {2}; name one with --progid.",
					modules.Length, progId == null ? "" : " with ProgId " + progId, assemblyPath));
			return modules[0];
		}

		/// <summary>Excel starts with a workbook: the module is created and started
		/// (AddinInitialize, AddinStartupComplete), then the workbook opens, so that
		/// WorkbookActivate and WindowActivate reach the module.</summary>
		public static ADXAddinModule Load(Type moduleType, Excel.Application app, string workbookPath)
		{
			ADXAddinModule module = Start(moduleType, app);
			app.Workbooks.Open(workbookPath);
			return module;
		}

		/// <summary>Creates the module and starts it: AddinInitialize, AddinStartupComplete.</summary>
		public static ADXAddinModule Start(Type moduleType, Excel.Application app)
		{
			ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(moduleType);
			module.Startup(app);
			return module;
		}

		/// <summary>Excel closes: AddinFinalize, then the workbooks opened from
		/// a file are saved.</summary>
		public static void Close(ADXAddinModule module, Excel.Application app)
		{
			module.Shutdown();
			foreach (Excel.Workbook workbook in app.Workbooks)
				if (workbook.Path != "")
					workbook.Save();
		}

		/// <summary>The module's ribbon button with this caption or Id, or null.</summary>
		public static ADXRibbonButton FindRibbonButton(ADXAddinModule module, string captionOrId)
		{
			return module.Components<ADXRibbonButton>().FirstOrDefault(b => b.Caption == captionOrId || b.Id == captionOrId);
		}

		/// <summary>The module's command-bar button with this caption or tag, or null.</summary>
		public static ADXCommandBarButton FindCommandBarButton(ADXAddinModule module, string captionOrTag)
		{
			return module.Components<ADXCommandBarButton>().FirstOrDefault(b => b.Caption == captionOrTag || b.ControlTag == captionOrTag);
		}
	}
}
