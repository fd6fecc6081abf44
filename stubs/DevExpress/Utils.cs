/*
 * Stand-in for the DevExpress control library's shared namespaces (DevExpress.Utils, DevExpress.Data,
 * DevExpress.LookAndFeel), which can't be had here: appearances, display formats, the enums the
 * designer code sets, the mouse event arguments the grid raises, and the collection the stand-in's
 * controls use to learn that their groups, columns or rows changed.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }

	public enum FormatType { None, Numeric, DateTime, Custom }

	public enum HorzAlignment { Default, Near, Center, Far }

	public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning }

	/// <summary>Mouse arguments of the grid's DoubleClick, in the grid's coordinates.</summary>
	public class DXMouseEventArgs : MouseEventArgs
	{
		public DXMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta)
		{
		}
	}

	public class ToolTipController : System.ComponentModel.Component
	{
		public int AutoPopDelay { get; set; } = 5000;
	}

	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
	}

	/// <summary>Colours and font of a part; setting one also turns on its Use option.</summary>
	public class AppearanceObject
	{
		private Color backColor, foreColor;
		private Font font;

		public AppearanceOptions Options { get; } = new AppearanceOptions();
		public TextOptions TextOptions { get; } = new TextOptions();
		public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; } }
		public Font Font { get { return font; } set { font = value; Options.UseFont = true; } }
	}

	/// <summary>How a value is shown: FormatString applied through Format (a provider, possibly an ICustomFormatter).</summary>
	public class FormatInfo
	{
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; } = "";
		public IFormatProvider Format { get; set; }

		public string GetDisplayText(object value)
		{
			if (value == null || value is DBNull)
				return "";
			if (FormatType == FormatType.None)
				return value.ToString();
			string pattern = string.IsNullOrEmpty(FormatString) ? "{0}" : "{0:" + FormatString + "}";
			return string.Format(Format, pattern, value);
		}
	}

	/// <summary>A list that tells its owner of every insertion and change (stand-in helper).</summary>
	public class NotifyingCollection<T> : Collection<T>
	{
		internal Action<T> Inserted;
		internal Action Changed;

		public void AddRange(T[] items)
		{
			foreach (T item in items)
				Add(item);
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			if (Inserted != null) Inserted(item);
			if (Changed != null) Changed();
		}

		protected override void SetItem(int index, T item)
		{
			base.SetItem(index, item);
			if (Inserted != null) Inserted(item);
			if (Changed != null) Changed();
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			if (Changed != null) Changed();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			if (Changed != null) Changed();
		}
	}
}

namespace DevExpress.Data
{
	public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

	public class UserLookAndFeel
	{
		public string SkinName { get; set; }
		public LookAndFeelStyle Style { get; set; }
	}
}
