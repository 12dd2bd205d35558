// Stand-in for the Excel program (entry point): ExcelHost <add-in.dll> <workbook.xlsx> [--progid ProgId]
using System;
using System.IO;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			string addinPath = null, workbookPath = null, progId = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--progid" && i + 1 < args.Length)
					progId = args[++i];
				else if (addinPath == null)
					addinPath = args[i];
				else
					workbookPath = args[i];
			}
			if (addinPath == null || workbookPath == null)
			{
				Console.Error.WriteLine("usage: ExcelHost <add-in.dll> <workbook.xlsx> [--progid ProgId]");
				return 2;
			}

			Application.EnableVisualStyles();
			Type moduleType = Host.FindModuleType(Path.GetFullPath(addinPath), progId);
			Application.Run(new MainForm(new Excel.ApplicationClass(), moduleType, Path.GetFullPath(workbookPath)));
			return 0;
		}
	}
}
