// Stand-in for the Microsoft.Office.Core types the add-in calls: Excel's command bars (the classic
// menus, with the built-in "Worksheet Menu Bar") and a workbook's theme colours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Core {

	public class CommandBars : IEnumerable {
		readonly List<CommandBar> bars = new List<CommandBar>();

		internal CommandBars() {
			// Only the "Worksheet Menu Bar" exists here; Excel also holds its other built-in bars,
			// such as "Cell".
			var menu = new CommandBar(this, "Worksheet Menu Bar");
			string[] names = { "&File", "&Edit", "&View", "&Insert", "F&ormat", "&Tools", "&Data", "&Window", "&Help" };
			int[] ids = { 30002, 30003, 30004, 30005, 30006, 30007, 30011, 30009, 30010 };
			for (int i = 0; i < names.Length; i++)
				menu.Controls.Items.Add(new CommandBarPopup(menu.Controls, names[i], ids[i]));
			bars.Add(menu);
		}

		internal void Remove(CommandBar bar) {
			bars.Remove(bar);
		}

		public CommandBar this[object Index] {
			get {
				var name = Index as string;
				CommandBar bar = name != null ? bars.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase))
					: bars.ElementAtOrDefault(Convert.ToInt32(Index) - 1);
				if (bar == null)
					throw new ArgumentException("Value does not fall within the expected range.");
				return bar;
			}
		}

		public IEnumerator GetEnumerator() {
			return bars.ToList().GetEnumerator();
		}
	}

	public class CommandBar {
		readonly CommandBars owner;

		internal CommandBar(CommandBars owner, string name) {
			this.owner = owner;
			Name = name;
			Controls = new CommandBarControls();
		}

		public string Name { get; private set; }
		public CommandBarControls Controls { get; private set; }

		/// <summary>The first control matching the given id and/or tag (searching popups when Recursive).</summary>
		public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null) {
			// Type and Visible are ignored here; Office also filters by control type and, when
			// Visible is True, skips hidden controls.
			bool recursive = Recursive is bool && (bool)Recursive;
			return Find(Controls, Id, Tag, recursive);
		}

		static CommandBarControl Find(CommandBarControls controls, object id, object tag, bool recursive) {
			foreach (CommandBarControl c in controls.Items) {
				bool idMatch = id == null || id is System.Reflection.Missing || Convert.ToInt32(id) == c.Id;
				bool tagMatch = tag == null || tag is System.Reflection.Missing || Convert.ToString(tag) == c.Tag;
				if (idMatch && tagMatch)
					return c;
				var popup = c as CommandBarPopup;
				if (recursive && popup != null) {
					CommandBarControl found = Find(popup.Controls, id, tag, true);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		public void Delete() {
			owner.Remove(this);
		}
	}

	public class CommandBarControls : IEnumerable {
		internal readonly List<CommandBarControl> Items = new List<CommandBarControl>();

		public int Count { get { return Items.Count; } }

		/// <summary>By 1-based position or by caption (ampersands ignored).</summary>
		public CommandBarControl this[object Index] {
			get {
				var name = Index as string;
				CommandBarControl control = name != null ? Items.FirstOrDefault(c => string.Equals(c.Caption.Replace("&", ""), name.Replace("&", ""), StringComparison.OrdinalIgnoreCase))
					: Items.ElementAtOrDefault(Convert.ToInt32(Index) - 1);
				if (control == null)
					throw new ArgumentException("Value does not fall within the expected range.");
				return control;
			}
		}

		public IEnumerator GetEnumerator() {
			return Items.ToList().GetEnumerator();
		}
	}

	public class CommandBarControl {
		readonly CommandBarControls owner;

		internal CommandBarControl(CommandBarControls owner, string caption, int id) {
			this.owner = owner;
			Caption = caption;
			Id = id;
			Tag = string.Empty;
		}

		public string Caption { get; set; }
		public int Id { get; private set; }
		public string Tag { get; set; }

		public void Delete(object Temporary = null) {
			owner.Items.Remove(this);
		}
	}

	public class CommandBarPopup : CommandBarControl {
		internal CommandBarPopup(CommandBarControls owner, string caption, int id) : base(owner, caption, id) {
			Controls = new CommandBarControls();
		}

		public CommandBarControls Controls { get; private set; }
	}

	public enum MsoAppLanguageID {
		msoLanguageIDUI = 2,
	}

	/// <summary>Stand-in for Office's LanguageSettings: the languages are the current UI culture's
	/// (English, 1033, when that is the invariant culture).</summary>
	public class LanguageSettings {
		public int get_LanguageID(MsoAppLanguageID Id) {
			int lcid = System.Globalization.CultureInfo.CurrentUICulture.LCID;
			return lcid == System.Globalization.CultureInfo.InvariantCulture.LCID ? 1033 : lcid;
		}
	}

	/// <summary>Stand-in for Office's OfficeTheme of a workbook: its colour scheme.</summary>
	public class OfficeTheme {
		readonly IXLTheme theme;

		internal OfficeTheme(IXLTheme theme) {
			this.theme = theme;
		}

		public ThemeColorScheme ThemeColorScheme { get { return new ThemeColorScheme(theme); } }
	}

	public class ThemeColorScheme {
		readonly IXLTheme theme;

		internal ThemeColorScheme(IXLTheme theme) {
			this.theme = theme;
		}

		/// <summary>1 Dark 1, 2 Light 1, 3 Dark 2, 4 Light 2, 5-10 Accent 1-6, 11 Hyperlink, 12 Followed hyperlink.</summary>
		public ThemeColor Colors(int Index) {
			XLColor[] colors = { theme.Text1, theme.Background1, theme.Text2, theme.Background2, theme.Accent1, theme.Accent2,
				theme.Accent3, theme.Accent4, theme.Accent5, theme.Accent6, theme.Hyperlink, theme.FollowedHyperlink };
			return new ThemeColor(System.Drawing.ColorTranslator.ToOle(colors[Index - 1].Color));
		}
	}

	public class ThemeColor {
		internal ThemeColor(int rgb) {
			RGB = rgb;
		}

		/// <summary>The colour as an OLE (BGR) number.</summary>
		public int RGB { get; private set; }
	}
}
