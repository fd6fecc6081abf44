/*
 * The settings files xrt_ds.ini of the former data-source setup, found in the user profiles under
 * the profile root; the migration wizard turns each into a workgroup. Its connection strings and
 * Drop come with the wizards.
 */
using System.Collections;
using System.IO;

namespace fenvatec
{
	public class XrtDsIni
	{
		public const string FileName = "xrt_ds.ini";
		private string path;
		private string profile;

		public XrtDsIni(string path, string profile)
		{
			this.path = path;
			this.profile = profile;
		}

		public string Path { get { return path; } }

		public string Profile { get { return profile; } }

		/// <summary>
		/// The connection strings of the file, one a section.
		/// </summary>
		public XrtDsIniConnectionString[] ConnectionStrings
		{
			get
			{
				ArrayList connectionStrings = new ArrayList();
				string section = null;
				Hashtable values = null;
				foreach (string line in File.ReadAllLines(path))
				{
					string text = line.Trim();
					if (text.StartsWith("[") && text.EndsWith("]"))
					{
						if (section != null)
							connectionStrings.Add(new XrtDsIniConnectionString(section, values));
						section = text.Substring(1, text.Length - 2).Trim();
						values = new Hashtable();
					}
					else if (section != null && text.IndexOf('=') > 0)
					{
						values[text.Substring(0, text.IndexOf('=')).Trim().ToUpper()] = text.Substring(text.IndexOf('=') + 1).Trim();
					}
				}
				if (section != null)
					connectionStrings.Add(new XrtDsIniConnectionString(section, values));
				return (XrtDsIniConnectionString[])connectionStrings.ToArray(typeof(XrtDsIniConnectionString));
			}
		}

		/// <summary>
		/// Deletes the file once it has been migrated, so it is not found again.
		/// </summary>
		public void Drop()
		{
			File.Delete(path);
		}

		public override string ToString()
		{
			return path;
		}

		/// <summary>
		/// Every xrt_ds.ini of every profile folder under the root; none when there is no root.
		/// A profile that cannot be read is skipped.
		/// </summary>
		public static XrtDsIni[] Enum(string root)
		{
			ArrayList found = new ArrayList();
			if (root != null && Directory.Exists(root))
			{
				foreach (string profileDirectory in Directory.GetDirectories(root))
				{
					try
					{
						foreach (string file in Directory.GetFiles(profileDirectory, FileName, SearchOption.AllDirectories))
							found.Add(new XrtDsIni(file, System.IO.Path.GetFileName(profileDirectory)));
					}
					catch (System.Exception)
					{
					}
				}
			}
			return (XrtDsIni[])found.ToArray(typeof(XrtDsIni));
		}
	}
}
