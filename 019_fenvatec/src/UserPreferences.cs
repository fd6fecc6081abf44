/*
 * Per-user settings of the console under one registry key, after GarteRia's LoginPreferences: the
 * main window's place and size, column widths, tree filters and the last choices of some controls.
 * Every read or write opens the key and closes it again; failures are swallowed, so a missing or
 * unreadable value leaves the caller's state as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using fenvatec.xcsmcControls;

namespace fenvatec
{
	public class UserPreferences
	{
		private RegistryKey Open(bool isWritable)
		{
			if (isWritable)
				return Registry.CurrentUser.CreateSubKey("Software\\RALDEVIO\\fenvatec");
			return Registry.CurrentUser.OpenSubKey("Software\\RALDEVIO\\fenvatec", false);
		}

		/// <summary>
		/// Returns null when the value was never saved or cannot be read.
		/// </summary>
		public string Load(string name)
		{
			RegistryKey key = null;
			try
			{
				key = Open(false);
				return key == null ? null : key.GetValue(name) as string;
			}
			catch
			{
				return null;
			}
			finally
			{
				if (key != null)
					key.Close();
			}
		}

		public void Save(string name, string value)
		{
			RegistryKey key = null;
			try
			{
				key = Open(true);
				key.SetValue(name, value == null ? "" : value);
			}
			catch
			{
			}
			finally
			{
				if (key != null)
					key.Close();
			}
		}

		/// <summary>
		/// Window state, place and size, under the form's name; a minimized window comes back as
		/// normal.
		/// </summary>
		public void Load(Form form)
		{
			string value = Load(form.Name + ".Bounds");
			if (value == null)
				return;
			try
			{
				string[] v = value.Split(',');
				Rectangle bounds = new Rectangle(int.Parse(v[0]), int.Parse(v[1]), int.Parse(v[2]), int.Parse(v[3]));
				if (bounds.Width > 0 && bounds.Height > 0)
				{
					// the saved place wins over the form's start position
					form.StartPosition = FormStartPosition.Manual;
					form.Bounds = bounds;
				}
				if (v.Length > 4 && v[4] == FormWindowState.Maximized.ToString())
					form.WindowState = FormWindowState.Maximized;
			}
			catch
			{
			}
		}

		public void Save(Form form)
		{
			Rectangle b = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
			Save(form.Name + ".Bounds", string.Format("{0},{1},{2},{3},{4}", b.X, b.Y, b.Width, b.Height, form.WindowState));
		}

		/// <summary>
		/// Column width under the column collection's name and the column's name.
		/// </summary>
		public void Load(string columnsName, BLEItemTreeNodeColumnHeader column)
		{
			int width;
			if (int.TryParse(Load(columnsName + "." + column.Name), out width) && width > 0)
				column.Width = width;
		}

		public void Save(string columnsName, BLEItemTreeNodeColumnHeader column)
		{
			Save(columnsName + "." + column.Name, column.Width.ToString());
		}

		/// <summary>
		/// Text of a combo box, or the checked state of a radio button, under the
		/// control's name.
		/// </summary>
		public void Load(Control control)
		{
			string value = Load(control.Name);
			if (value == null)
				return;
			if (control is RadioButton)
				((RadioButton)control).Checked = value == bool.TrueString;
			else
				control.Text = value;
		}

		public void Save(Control control)
		{
			if (control is RadioButton)
				Save(control.Name, ((RadioButton)control).Checked.ToString());
			else
				Save(control.Name, control.Text);
		}
	}
}
