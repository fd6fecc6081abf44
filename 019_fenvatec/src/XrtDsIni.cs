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
