/*
 * Stores named string settings under one per-user registry key and copies control values to and
 * from them. Every read or write opens the key through Open and closes it again, so no registry
 * handle is held between calls. Per-site settings are named as the site, a dot, then the control
 * name: site "North" and text box "txtUser" give "North.txtUser". A separate "SiteList" value
 * holds the known sites joined by semicolons. Failures are swallowed, so callers get an empty,
 * null or unchanged value instead of an exception.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Security;


namespace fenvatec
{
	/// <summary>
	/// Summary description for LoginPreferences.
	/// </summary>
	public class LoginPreferences
	{
		public LoginPreferences()
		{

		}

		/// <summary>
		/// A read-only open returns null when the key does not exist yet. Only a writable open
		/// creates it, making the parent level first.
		/// </summary>
		private RegistryKey Open(Boolean isWritable)
		{
			RegistryKey key;
			key = Registry.CurrentUser.OpenSubKey("Software\\RALDEVIO\\GarteRia", isWritable);
			if ( (key == null) && (isWritable == true) )
			{
				using (RegistryKey returnKey = Registry.CurrentUser.OpenSubKey("Software", true))
				{
					try
					{
						returnKey.CreateSubKey("RALDEVIO").Close();
					}
					catch{}
					// CreateSubKey opens the subkey if it already exists, so repeated saves reuse the
					// same key.
					using (RegistryKey parentKey = returnKey.OpenSubKey("RALDEVIO", true))
					{
						key = parentKey.CreateSubKey("GarteRia");
					}
				}
			}
			return key;
		}

		/// <summary>
		/// Returns null when the key exists but the name was never saved, because GetValue gives
		/// null. Returns "" when the key is missing or the stored value is not a string, because
		/// the cast or the null key throws. The key is closed in every case.
		/// </summary>
		public String Load (String name)
		{
			String Value = "";
			RegistryKey key = null;
			try
			{
				key = Open(false);
				Value = (String) key.GetValue(name);
			}
			catch
			{
				Value = "";
			}
			finally
			{
				if (key != null)
				{
					key.Close();
				}
			}
			return Value;
		}

		/// <summary>
		/// Writes the value as a registry string. Any failure leaves the stored value as it was.
		/// </summary>
		public void Save (String name, String value)
		{
			RegistryKey key = null;
			try
			{
				key = Open(true);
				key.SetValue(name, value);
			}
			catch
			{
			}
			finally
			{
				if (key != null)
				{
					key.Close();
				}
			}
		}
        /// <summary>
        /// Returns the semicolon-joined site list, or null if it was never saved.
        /// </summary>
        public String LoadSite()
        {
            String Value = "";
			RegistryKey key = null;
			try
			{
				key =  Open(false);
                Value = (String)key.GetValue("SiteList");
                key.Close();
			}
			catch
			{
				Value = "";
			}
            return Value;
        }
        /// <summary>
        /// Appends the site only if no entry matches it exactly. The match is case-sensitive, so
        /// "A;B" plus "C" becomes "A;B;C", while "b" would be added as a new entry.
        /// </summary>
        public void SaveSite(String siteName)
        {
           String str = LoadSite();
           Boolean found = false;
           if (str != null)
           {
               foreach (string site in str.Split(';'))
               {
                   if (site == siteName)
                   {
                       found = true;
                       break;
                   }
               }
           }
            if (found == false)
            {
                try
                {
                    // An empty or null list starts with the bare name, so the stored list never
                    // begins with a semicolon.
                    if (String.IsNullOrEmpty(str))
                    {
                        str = siteName;
                    }
                    else
                    {
                        str = str + ";" + siteName;
                    }
                    RegistryKey key = Open(true);
                    key.SetValue("SiteList", str);
                    key.Close();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// This overload uses the control name alone as the key, without a site prefix.
        /// </summary>
        public void Load (ComboBox control)
		{
			try
			{
				control.Text = Load (control.Name);
			}
			catch
			{
			}
		}

		public void Save (ComboBox control)
		{
			try
			{
				Save (control.Name, control.Text);
			}
			catch
			{
			}
		}
		public void Load (String siteName, TextBox textBox)
		{
			try
			{
				textBox.Text = Load (siteName + "."+ textBox.Name);
			}
			catch
			{
			}
		}

		public void Save (String siteName, TextBox textBox)
		{
			try
			{
				Save (siteName + "."+ textBox.Name, textBox.Text);
			}
			catch
			{
			}
		}
		public void Load (String siteName, RadioButton radioButton)
		{
			 try
			{
				// A never-saved value is null, so the button keeps its designed state. Text that
				// Convert.ToBoolean cannot read throws, and the catch leaves the button unchanged.
				String value = Load (siteName + "."+radioButton.Name);
				if(value != null)
				{
					radioButton.Checked = Convert.ToBoolean (value);
				}
			}
			catch
			{
			}
		}

		public void Save (String siteName, RadioButton radioButton)
		{
			 try
			{
				// Boolean ToString writes "True" or "False", which Convert.ToBoolean reads back on
				// load.
				String value = radioButton.Checked.ToString();
				Save (siteName +"."+ radioButton.Name, value);
			}
			catch
			{
			}
		}
		public void Load (String siteName, ComboBox control)
		{
			try
			{
				control.Text = Load(siteName + "." + control.Name);
			}
			catch
			{
			}
		}

        /// <summary>
        /// Returns the stored text without changing the control. The result is null when the value
        /// was never saved.
        /// </summary>
        public String LoadText(String siteName, ComboBox control)
        {
            String Value = "";
            try
            {
                Value = Load(siteName + "." + control.Name);
            }
            catch
            {
            }
            return Value;
        }
		public void Save (String siteName, ComboBox control)
		{
			try
			{
				Save (siteName + "." + control.Name, control.Text);
			}
			catch
			{
			}
		}
		public void Load (String siteName, CheckBox checkBox)
		{
			try
			{
				// Same null and parse handling as the radio-button load.
				String value = Load (siteName+"." + checkBox.Name);
				if(value != null)
				{
					checkBox.Checked = Convert.ToBoolean (value);
				}
			}
			catch
			{
			}
		}

		public void Save (String siteName, CheckBox checkBox)
		{
			try
			{
				String value = checkBox.Checked.ToString();
				Save (siteName +"."+ checkBox.Name, value);
			}
			catch
			{
			}
		}
	}
}
