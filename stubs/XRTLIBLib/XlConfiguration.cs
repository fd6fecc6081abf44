// Stand-in for the XRTLIBLib COM library (XlConfiguration): the properties of each application kept in
// an XML configuration store, the file named by the setting HKLM\SOFTWARE\XRT\XRTLIB "ConfigurationFile".
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.Win32;

namespace XRTLIBLib
{
	public class XlConfiguration
	{
		private string file;
		private XmlDocument document;
		private XmlElement application;

		// Opens the application's properties (an application not yet in the store starts empty).
		public void Open(string applicationName)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\XRTLIB"))
				file = key == null ? null : key.GetValue("ConfigurationFile") as string;
			if (string.IsNullOrEmpty(file))
				throw new COMException("No configuration store is set (HKLM\\SOFTWARE\\XRT\\XRTLIB ConfigurationFile).", unchecked((int)0x80004005));
			document = new XmlDocument();
			if (File.Exists(file))
				document.Load(file);
			else
				document.AppendChild(document.CreateElement("configuration"));
			application = (XmlElement)document.DocumentElement.SelectSingleNode("application[@name=" + Quote(applicationName) + "]");
			if (application == null)
			{
				application = document.CreateElement("application");
				application.SetAttribute("name", applicationName);
				document.DocumentElement.AppendChild(application);
			}
		}

		// A property that the application doesn't hold is an error.
		public object get_Property(string name)
		{
			XmlElement property = application == null ? null : (XmlElement)application.SelectSingleNode("property[@name=" + Quote(name) + "]");
			if (property == null)
				throw new COMException("Property " + name + " not found.", unchecked((int)0x80004005));
			return property.GetAttribute("value");
		}

		public void set_Property(string name, object value)
		{
			if (application == null)
				throw new COMException("The configuration is not open.", unchecked((int)0x80004005));
			XmlElement property = (XmlElement)application.SelectSingleNode("property[@name=" + Quote(name) + "]");
			if (property == null)
			{
				property = document.CreateElement("property");
				property.SetAttribute("name", name);
				application.AppendChild(property);
			}
			property.SetAttribute("value", Convert.ToString(value));
		}

		// Writes the store.
		public void Update()
		{
			if (application == null)
				throw new COMException("The configuration is not open.", unchecked((int)0x80004005));
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			document.Save(file);
		}

		public void Close()
		{
			document = null;
			application = null;
		}

		private static string Quote(string s)
		{
			return s.Contains("'") ? "concat('" + s.Replace("'", "',\"'\",'") + "')" : "'" + s + "'";
		}
	}
}
