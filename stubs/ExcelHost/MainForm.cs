// Stand-in for Excel's main window: the add-in's command bars and ribbon as buttons, the active
// sheet as a grid with its selection, sheet tabs, and the add-in's keyboard shortcuts. Its handle
// is the Excel stand-in's MainWindowHandle, which is ADXAddinModule.NativeWindowHandle.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
	public class MainForm : Form
	{
		private readonly Excel.ApplicationClass app;
		private readonly Type moduleType;
		private readonly string workbookPath;
		private ADXAddinModule module;
		// Each shown item (Control or ToolStripItem) with the add-in component it shows.
		private readonly List<KeyValuePair<object, object>> shown = new List<KeyValuePair<object, object>>();
		private readonly ToolTip toolTip = new ToolTip();
		private readonly TabControl ribbon = new TabControl { Dock = DockStyle.Top, Height = 120 };
		private readonly Label nameBox = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft };
		private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill };
		private readonly TabControl sheetTabs = new TabControl { Dock = DockStyle.Bottom, Height = 26 };
		private readonly StatusStrip status = new StatusStrip();
		private bool updating;

		public MainForm(Excel.ApplicationClass app, Type moduleType, string workbookPath)
		{
			this.app = app;
			this.moduleType = moduleType;
			this.workbookPath = workbookPath;
			Text = "Excel";
			Size = new Size(1000, 700);
			StartPosition = FormStartPosition.CenterScreen;
			// Cells can't be typed into, unlike Excel; only the selection goes back to the
			// workbook.
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.AllowUserToResizeRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
			grid.RowHeadersWidth = 50;
			grid.SelectionChanged += onGridSelectionChanged;
			sheetTabs.SelectedIndexChanged += onSheetTabChanged;
			Controls.Add(grid);
			Controls.Add(nameBox);
			Controls.Add(ribbon);
			Controls.Add(sheetTabs);
			Controls.Add(status);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Excel.Application excel = app;
			app.MainWindowHandle = Handle;
			app.InputBoxHandler = InputBoxDialog.Ask;
			excel.SheetActivate += sheet => ShowSheet();
			excel.SheetSelectionChange += (sheet, target) => ShowSelection();
			module = Host.Start(moduleType, app);
			BuildRibbon();
			BuildCommandBars();
			foreach (ADXKeyboardShortcut shortcut in module.Components<ADXKeyboardShortcut>())
			{
				ToolStripStatusLabel label = new ToolStripStatusLabel();
				status.Items.Add(label);
				shown.Add(new KeyValuePair<object, object>(label, shortcut));
			}
			Application.Idle += onIdle;
			app.Workbooks.Open(workbookPath);
			ShowSheet();
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			if (module != null)
				ShowSheet();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			Application.Idle -= onIdle;
			if (module != null)
				Host.Close(module, app);
			module = null;
		}

		/// <summary>The add-in's keyboard shortcuts, while the module handles shortcuts.</summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (module != null && module.HandleShortcuts)
			{
				foreach (ADXKeyboardShortcut shortcut in module.Components<ADXKeyboardShortcut>())
				{
					if (shortcut.Enabled && ParseKeys(shortcut.ShortcutText) == keyData)
					{
						shortcut.PerformAction();
						ShowSheet();
						return true;
					}
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private static Keys ParseKeys(string text)
		{
			Keys keys = Keys.None;
			foreach (string part in (text ?? "").Split('+'))
			{
				string name = part.Trim();
				if (name == "Ctrl")
					keys |= Keys.Control;
				else if (name == "Shift")
					keys |= Keys.Shift;
				else if (name == "Alt")
					keys |= Keys.Alt;
				else if (name.Length > 0)
					keys |= (Keys)Enum.Parse(typeof(Keys), name, true);
			}
			return keys;
		}

		private void BuildRibbon()
		{
			foreach (ADXRibbonTab tab in module.Components<ADXRibbonTab>())
			{
				TabPage page = new TabPage(tab.Caption);
				FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
				page.Controls.Add(panel);
				AddRibbonControls(tab, panel);
				ribbon.TabPages.Add(page);
				shown.Add(new KeyValuePair<object, object>(page, tab));
			}
		}

		private void AddRibbonControls(ADXRibbonContainer container, Control parent)
		{
			// Only buttons and groups are drawn; other ribbon controls are skipped, where Excel
			// shows them.
			foreach (ADXRibbonComponent item in container.Controls)
			{
				ADXRibbonButton button = item as ADXRibbonButton;
				if (button != null)
				{
					bool large = button.Size == ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
					Button control = new Button { Text = button.Caption, Size = large ? new Size(100, 60) : new Size(120, 26) };
					control.Click += (s, e) => { button.PerformClick(); ShowSheet(); };
					toolTip.SetToolTip(control, button.ScreenTip + "\n" + button.SuperTip);
					parent.Controls.Add(control);
					shown.Add(new KeyValuePair<object, object>(control, button));
				}
				else if (item is ADXRibbonGroup)
				{
					GroupBox box = new GroupBox { Text = item.Caption, Size = new Size(130, 85) };
					FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
					box.Controls.Add(panel);
					AddRibbonControls((ADXRibbonContainer)item, panel);
					box.Width = Math.Max(130, panel.Controls.Cast<Control>().Sum(c => c.Width + 6) + 12);
					parent.Controls.Add(box);
					shown.Add(new KeyValuePair<object, object>(box, item));
				}
				else if (item is ADXRibbonContainer)
				{
					AddRibbonControls((ADXRibbonContainer)item, parent);
				}
			}
		}

		private void BuildCommandBars()
		{
			foreach (ADXCommandBar bar in module.Components<ADXCommandBar>())
			{
				ToolStrip strip = new ToolStrip { Dock = DockStyle.Top };
				strip.Items.Add(new ToolStripLabel(bar.CommandBarName + ":"));
				AddCommandBarControls(bar.Controls, strip.Items, false);
				Controls.Add(strip);
			}
		}

		private void AddCommandBarControls(List<ADXCommandBarControl> controls, ToolStripItemCollection items, bool inMenu)
		{
			foreach (ADXCommandBarControl control in controls)
			{
				if (control.BeginGroup)
					items.Add(new ToolStripSeparator());
				ToolStripItem item;
				ADXCommandBarPopup popup = control as ADXCommandBarPopup;
				ADXCommandBarButton button = control as ADXCommandBarButton;
				if (popup != null)
				{
					ToolStripDropDownItem menu = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
					AddCommandBarControls(popup.Controls, menu.DropDownItems, true);
					item = menu;
				}
				else
				{
					item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
					item.ToolTipText = button.TooltipText;
					item.Click += (s, e) => { button.PerformClick(); ShowSheet(); };
				}
				items.Add(item);
				shown.Add(new KeyValuePair<object, object>(item, control));
			}
		}

		/// <summary>Keeps the shown buttons as the add-in sets them (caption, enabled, visible).</summary>
		private void onIdle(object sender, EventArgs e)
		{
			foreach (KeyValuePair<object, object> pair in shown)
			{
				ADXRibbonComponent ribbonItem = pair.Value as ADXRibbonComponent;
				ADXCommandBarControl barItem = pair.Value as ADXCommandBarControl;
				ADXKeyboardShortcut shortcut = pair.Value as ADXKeyboardShortcut;
				Control control = pair.Key as Control;
				ToolStripItem item = pair.Key as ToolStripItem;
				if (control is TabPage)
					Sync(control, ribbonItem.Caption);
				else if (control != null)
					Sync(control, ribbonItem.Caption, ribbonItem.Enabled, ribbonItem.Visible);
				else if (barItem != null)
				{
					string text = barItem.Caption;
					ADXCommandBarButton button = barItem as ADXCommandBarButton;
					if (button != null && !string.IsNullOrEmpty(button.ShortcutText))
						text += "\t" + button.ShortcutText;
					Sync(item, text, barItem.Enabled, barItem.Visible);
				}
				else
					Sync(item, "Shortcut " + shortcut.ShortcutText + (shortcut.Enabled && module.HandleShortcuts ? "" : " (off)"), true, true);
			}
		}

		private static void Sync(Control control, string text, bool enabled = true, bool visible = true)
		{
			if (control.Text != text)
				control.Text = text;
			if (control.Enabled != enabled)
				control.Enabled = enabled;
			if (control.Visible != visible)
				control.Visible = visible;
		}

		private static void Sync(ToolStripItem item, string text, bool enabled, bool visible)
		{
			if (item.Text != text)
				item.Text = text;
			if (item.Enabled != enabled)
				item.Enabled = enabled;
			if (item.Available != visible)
				item.Available = visible;
		}

		/// <summary>Shows the active sheet: sheet tabs, used range, selection.</summary>
		private void ShowSheet()
		{
			Excel.Worksheet sheet = app.ActiveSheet as Excel.Worksheet;
			Excel.Workbook book = app.ActiveWorkbook;
			if (sheet == null || book == null)
				return;
			updating = true;
			try
			{
				List<string> names = new List<string>();
				foreach (Excel.Worksheet each in book.Worksheets)
					names.Add(each.Name);
				if (!names.SequenceEqual(sheetTabs.TabPages.Cast<TabPage>().Select(p => p.Text)))
				{
					sheetTabs.TabPages.Clear();
					foreach (string name in names)
						sheetTabs.TabPages.Add(name);
				}
				sheetTabs.SelectedIndex = names.IndexOf(sheet.Name);
				Text = book.Name + " - Excel";

				Excel.Range used = sheet.UsedRange;
				int lastRow = used.Row + used.Rows.Count - 1;
				int lastColumn = used.Column + used.Columns.Count - 1;
				grid.Rows.Clear();
				// Only the used range plus a margin is shown, at least 12 columns and 30 rows,
				// where Excel shows the whole sheet. A used range ending at column Z (26) gives 28
				// columns.
				grid.ColumnCount = Math.Max(lastColumn + 2, 12);
				for (int c = 0; c < grid.ColumnCount; c++)
				{
					grid.Columns[c].HeaderText = ColumnName(c + 1);
					grid.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;
				}
				grid.RowCount = Math.Max(lastRow + 5, 30);
				for (int r = 0; r < grid.RowCount; r++)
					grid.Rows[r].HeaderCell.Value = (r + 1).ToString();
				// Values are shown as Value2 gives them, with no number format applied, unlike
				// Excel's cells.
				object values = used.Value2;
				object[,] table = values as object[,];
				if (table == null)
					grid[used.Column - 1, used.Row - 1].Value = values;
				else
				{
					for (int r = table.GetLowerBound(0); r <= table.GetUpperBound(0); r++)
						for (int c = table.GetLowerBound(1); c <= table.GetUpperBound(1); c++)
							grid[used.Column + c - table.GetLowerBound(1) - 1, used.Row + r - table.GetLowerBound(0) - 1].Value = table[r, c];
				}
			}
			finally
			{
				updating = false;
			}
			ShowSelection();
		}

		/// <summary>Shows Excel's selection in the name box and the grid.</summary>
		private void ShowSelection()
		{
			Excel.Range selection = app.Selection as Excel.Range;
			if (selection == null)
				return;
			string address = selection.get_Address(false, false);
			nameBox.Text = "  " + address;
			if (address == GridAddress())
				return;
			updating = true;
			try
			{
				grid.ClearSelection();
				bool first = true;
				foreach (Match area in Regex.Matches(address, @"([A-Z]+)(\d+)(?::([A-Z]+)(\d+))?"))
				{
					int column1 = ColumnNumber(area.Groups[1].Value), row1 = int.Parse(area.Groups[2].Value);
					int column2 = area.Groups[3].Success ? ColumnNumber(area.Groups[3].Value) : column1;
					int row2 = area.Groups[4].Success ? int.Parse(area.Groups[4].Value) : row1;
					// Parts of a selection past the shown rows and columns are not highlighted.
					for (int r = row1; r <= Math.Min(row2, grid.RowCount); r++)
						for (int c = column1; c <= Math.Min(column2, grid.ColumnCount); c++)
						{
							if (first)
								grid.CurrentCell = grid[c - 1, r - 1];
							first = false;
							grid[c - 1, r - 1].Selected = true;
						}
				}
			}
			finally
			{
				updating = false;
			}
		}

		/// <summary>The user selected cells: they are selected in Excel (SheetSelectionChange).</summary>
		private void onGridSelectionChanged(object sender, EventArgs e)
		{
			if (updating || module == null || grid.SelectedCells.Count == 0)
				return;
			Excel.Worksheet sheet = app.ActiveSheet as Excel.Worksheet;
			if (sheet != null)
				sheet.Range[GridAddress()].Select();
		}

		private void onSheetTabChanged(object sender, EventArgs e)
		{
			if (updating || module == null || sheetTabs.SelectedIndex < 0)
				return;
			((Excel.Worksheet)app.ActiveWorkbook.Worksheets[sheetTabs.SelectedIndex + 1]).Activate();
			ShowSheet();
		}

		/// <summary>The grid's selected cells as an address: one area when they fill a rectangle,
		/// else one area per row run.</summary>
		private string GridAddress()
		{
			List<DataGridViewCell> cells = grid.SelectedCells.Cast<DataGridViewCell>().ToList();
			if (cells.Count == 0)
				return "";
			int row1 = cells.Min(c => c.RowIndex), row2 = cells.Max(c => c.RowIndex);
			int column1 = cells.Min(c => c.ColumnIndex), column2 = cells.Max(c => c.ColumnIndex);
			if (cells.Count == (row2 - row1 + 1) * (column2 - column1 + 1))
				return Area(row1, column1, row2, column2);
			List<string> areas = new List<string>();
			foreach (IGrouping<int, int> row in cells.GroupBy(c => c.RowIndex, c => c.ColumnIndex).OrderBy(g => g.Key))
			{
				int[] columns = row.OrderBy(c => c).ToArray();
				int start = 0;
				for (int i = 1; i <= columns.Length; i++)
				{
					if (i == columns.Length || columns[i] != columns[i - 1] + 1)
					{
						areas.Add(Area(row.Key, columns[start], row.Key, columns[i - 1]));
						start = i;
					}
				}
			}
			return string.Join(",", areas);
		}

		private static string Area(int row1, int column1, int row2, int column2)
		{
			string first = ColumnName(column1 + 1) + (row1 + 1);
			string last = ColumnName(column2 + 1) + (row2 + 1);
			return first == last ? first : first + ":" + last;
		}

		private static string ColumnName(int number)
		{
			string name = "";
			for (; number > 0; number = (number - 1) / 26)
				name = (char)('A' + (number - 1) % 26) + name;
			return name;
		}

		private static int ColumnNumber(string name)
		{
			int number = 0;
			foreach (char letter in name)
				number = number * 26 + letter - 'A' + 1;
			return number;
		}
	}
}
