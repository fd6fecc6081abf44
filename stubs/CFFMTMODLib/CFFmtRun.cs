// Stand-in for the format run-time COM library CFFMTMODLib (CFFmtMod.CFFmtRun). It keeps products (with
// their projects, works and tasks), families and formats in one XML file, named by the setting
// HKLM\Software\RALDEVIO\Common\apifmt "Store"; export writes that XML and import merges such a file by
// name. A work runs each of its tasks through the work's executable (looked for beside this library)
// with the task's parameters followed by the caller's; its output is the trace, its error output the error.
// In debug mode (the setting's "Debug" at y) each run is also written to apifmt.log in the temporary folder.
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.Win32;

namespace CFFMTMODLib
{
	public class CFFmtRun
	{
		private const string registryFmtApiPath = @"Software\RALDEVIO\Common\apifmt";
		private static Hashtable lists = new Hashtable();
		private static int lastHandle = 0;
		private string error = "", trace = "";
		private int errorCode = 0;

		#region store

		// A value of the format run-time's settings, null where unset.
		private static string Setting(string name)
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(registryFmtApiPath, false);
			string value = key == null ? null : key.GetValue(name) as string;
			if (key != null)
				key.Close();
			return value;
		}

		private static string StoreFile
		{
			get
			{
				string file = Setting("Store");
				if (string.IsNullOrEmpty(file))
					throw new COMException("The format run-time store is not set (" + registryFmtApiPath + " Store)");
				return file;
			}
		}

		private static XmlDocument Load(string file)
		{
			XmlDocument doc = new XmlDocument();
			if (File.Exists(file))
				doc.Load(file);
			else
				doc.AppendChild(doc.CreateElement("apifmt"));
			return doc;
		}

		private static XmlDocument Load()
		{
			return Load(StoreFile);
		}

		private static void Save(XmlDocument doc)
		{
			string file = StoreFile;
			if (Path.GetDirectoryName(file) != "")
				Directory.CreateDirectory(Path.GetDirectoryName(file));
			doc.Save(file);
		}

		private static XmlElement Find(XmlNode parent, string path, string attribute, object value)
		{
			foreach (XmlElement e in parent.SelectNodes(path))
				if (e.GetAttribute(attribute) == value.ToString())
					return e;
			return null;
		}

		private static XmlElement Get(XmlNode parent, string path, string attribute, object value)
		{
			XmlElement e = Find(parent, path, attribute, value);
			if (e == null)
				throw new COMException(path.TrimStart('/') + " '" + value + "' not found", unchecked((int)0x80004005));
			return e;
		}

		private static XmlElement Add(XmlNode parent, string tag)
		{
			return NewId((XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(tag)));
		}

		// Gives the element the next ID of its kind in the store.
		private static XmlElement NewId(XmlElement added)
		{
			int id = 0;
			foreach (XmlElement e in added.OwnerDocument.SelectNodes("//" + added.Name))
				id = Math.Max(id, Descr.Int(e, "id"));
			added.SetAttribute("id", (id + 1).ToString());
			return added;
		}

		private static int Fill(XmlElement e, object descr)
		{
			((Descr)descr).Read(e);
			return 0;
		}

		private static int Update(XmlDocument doc, XmlElement e, object descr)
		{
			((Descr)descr).Write(e);
			Save(doc);
			return 0;
		}

		private static int Delete(XmlDocument doc, XmlElement e)
		{
			e.ParentNode.RemoveChild(e);
			Save(doc);
			return 0;
		}

		#endregion

		#region connection and lists

		public int FMTConnect(string user)
		{
			Load();
			return ++lastHandle;
		}

		public int FMTDisconnect(int hConnect)
		{
			return 0;
		}

		// Opens a list on the elements and fills the descriptor with the first; 0 when there is none.
		private static int OpenList(XmlNodeList nodes, object descr)
		{
			if (nodes.Count == 0)
				return 0;
			Fill((XmlElement)nodes[0], descr);
			lock (lists)
			{
				lists[++lastHandle] = new ArrayList(new object[] { nodes, 0 });
				return lastHandle;
			}
		}

		public int FMTListGetNext(int hList, object descr)
		{
			ArrayList list = (ArrayList)lists[hList];
			if (list == null)
				return 0;
			XmlNodeList nodes = (XmlNodeList)list[0];
			int next = (int)list[1] + 1;
			if (next >= nodes.Count)
				return 0;
			list[1] = next;
			Fill((XmlElement)nodes[next], descr);
			return 1;
		}

		public int FMTListClose(int hList)
		{
			lock (lists)
				lists.Remove(hList);
			return 0;
		}

		#endregion

		#region products

		public int FMTProductGetFirst(int hConnect, object descr)
		{
			return OpenList(Load().SelectNodes("/apifmt/product"), descr);
		}

		public int FMTGetProductDescr(int hConnect, string name, object descr)
		{
			return Fill(Get(Load(), "/apifmt/product", "name", name), descr);
		}

		public int FMTAddProduct(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			XmlElement e = Add(doc.DocumentElement, "product");
			((ProductDescr)descr).ID = Descr.Int(e, "id");
			return Update(doc, e, descr);
		}

		public int FMTUpdateProduct(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			return Update(doc, Get(doc, "/apifmt/product", "id", ((ProductDescr)descr).ID), descr);
		}

		public int FMTDelProduct(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			return Delete(doc, Get(doc, "/apifmt/product", "id", ((ProductDescr)descr).ID));
		}

		#endregion

		#region projects

		public int FMTListGetFirstProject(int hConnect, int productId, object descr)
		{
			return OpenList(Load().SelectNodes("/apifmt/product[@id='" + productId + "']/project"), descr);
		}

		public int FMTGetProjectDescrEx(int hConnect, object product, string name, object descr)
		{
			XmlDocument doc = Load();
			return Fill(Get(Get(doc, "/apifmt/product", "id", ((ProductDescr)product).ID), "project", "name", name), descr);
		}

		// A project takes the licence of its format.
		private static void SetLicence(XmlDocument doc, XmlElement project, ProjectDescr descr)
		{
			XmlElement format = Find(doc, "/apifmt/format", "id", descr.FormatID);
			project.SetAttribute("licence", format == null ? "0" : format.GetAttribute("licence"));
			descr.Licence = Descr.Int(project, "licence");
		}

		public int FMTAddProject(int hConnect, object product, object descr)
		{
			XmlDocument doc = Load();
			ProjectDescr project = (ProjectDescr)descr;
			XmlElement e = Add(Get(doc, "/apifmt/product", "id", ((ProductDescr)product).ID), "project");
			project.ID = Descr.Int(e, "id");
			project.ProductID = ((ProductDescr)product).ID;
			SetLicence(doc, e, project);
			return Update(doc, e, descr);
		}

		public int FMTUpdateProject(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			XmlElement e = Get(doc, "//project", "id", ((ProjectDescr)descr).ID);
			SetLicence(doc, e, (ProjectDescr)descr);
			return Update(doc, e, descr);
		}

		public int FMTDelProject(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			return Delete(doc, Get(doc, "//project", "id", ((ProjectDescr)descr).ID));
		}

		#endregion

		#region works

		public int FMTListGetFirstWork(int hConnect, int projectId, object descr)
		{
			return OpenList(Load().SelectNodes("//project[@id='" + projectId + "']/work"), descr);
		}

		public int FMTGetWorkDescrEx(int hConnect, object project, string name, object descr)
		{
			return Fill(Get(Get(Load(), "//project", "id", ((ProjectDescr)project).ID), "work", "name", name), descr);
		}

		public int FMTAddWork(int hConnect, object project, object descr)
		{
			XmlDocument doc = Load();
			XmlElement e = (XmlElement)Get(doc, "//project", "id", ((ProjectDescr)project).ID).AppendChild(doc.CreateElement("work"));
			((WorkDescr)descr).ProjectID = ((ProjectDescr)project).ID;
			return Update(doc, e, descr);
		}

		private static XmlElement GetWork(XmlDocument doc, WorkDescr work)
		{
			return Get(Get(doc, "//project", "id", work.ProjectID), "work", "name", work.Name);
		}

		public int FMTUpdateWork(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			return Update(doc, GetWork(doc, (WorkDescr)descr), descr);
		}

		public int FMTDelWork(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			return Delete(doc, GetWork(doc, (WorkDescr)descr));
		}

		#endregion

		#region families and formats

		public int FMTFamilyGetFirst(int hConnect, object descr)
		{
			return OpenList(Load().SelectNodes("/apifmt/family"), descr);
		}

		public int FMTGetFamilyDescr(int hConnect, string name, object descr)
		{
			return Fill(Get(Load(), "/apifmt/family", "name", name), descr);
		}

		public int FMTAddFamily(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			XmlElement e = Add(doc.DocumentElement, "family");
			((Family)descr).ID = Descr.Int(e, "id");
			return Update(doc, e, descr);
		}

		public int FMTUpdateFamily(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			return Update(doc, Get(doc, "/apifmt/family", "id", ((Family)descr).ID), descr);
		}

		public int FMTDelFamily(int hConnect, object descr)
		{
			XmlDocument doc = Load();
			return Delete(doc, Get(doc, "/apifmt/family", "id", ((Family)descr).ID));
		}

		public int FMTFamilyListGetFirstProject(int hConnect, int familyId, object descr)
		{
			return OpenList(Load().SelectNodes("//project[@family='" + familyId + "']"), descr);
		}

		public int FMTListGetFirstFormat(int hConnect, object descr)
		{
			return OpenList(Load().SelectNodes("/apifmt/format"), descr);
		}

		public int FMTFormatListGetFirstProject(int hConnect, int formatId, object descr)
		{
			return OpenList(Load().SelectNodes("//project[@format='" + formatId + "']"), descr);
		}

		#endregion

		#region import and export

		public int FMTExport(string file)
		{
			Load().Save(file);
			return 0;
		}

		public int FMTImport(string file, int mode)
		{
			return FMTImportEx(file, mode, "");
		}

		// Finds the element of the same name under the parent, or adds one, and copies the attributes
		// but the ID; where the file gives an ID, the element has one of the store (an element that a
		// file without it added takes one). Returns it. The mode is not used by the stand-in.
		private static XmlElement Merge(XmlNode parent, XmlElement from)
		{
			XmlElement e = Find(parent, from.Name, "name", from.GetAttribute("name"));
			if (e == null)
				e = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(from.Name));
			if (from.HasAttribute("id") && !e.HasAttribute("id"))
				NewId(e);
			foreach (XmlAttribute attribute in from.Attributes)
				if (attribute.Name != "id")
					e.SetAttribute(attribute.Name, attribute.Value);
			return e;
		}

		// Merges the products (only the one named, unless empty), families and formats of the file,
		// pointing projects at the store's IDs of their families and formats.
		public int FMTImportEx(string file, int mode, string product)
		{
			XmlDocument doc = Load(), from = Load(file);
			Hashtable ids = new Hashtable();
			foreach (XmlElement e in from.SelectNodes("/apifmt/family | /apifmt/format"))
				ids[e.Name + e.GetAttribute("id")] = Merge(doc.DocumentElement, e).GetAttribute("id");
			foreach (XmlElement p in from.SelectNodes("/apifmt/product"))
			{
				if (product != "" && p.GetAttribute("name") != product)
					continue;
				XmlElement toProduct = Merge(doc.DocumentElement, p);
				foreach (XmlElement j in p.SelectNodes("project"))
				{
					XmlElement toProject = Merge(toProduct, j);
					toProject.SetAttribute("family", (string)ids["family" + j.GetAttribute("family")] ?? "0");
					toProject.SetAttribute("format", (string)ids["format" + j.GetAttribute("format")] ?? "0");
					foreach (XmlElement w in j.SelectNodes("work"))
					{
						XmlElement toWork = Merge(toProject, w);
						toWork.InnerXml = w.InnerXml;
					}
				}
			}
			Save(doc);
			return 0;
		}

		#endregion

		#region execution

		// Runs the tasks of the work one after the other; with the asynchronous bits of the work type
		// (2: process, 8: tasks) the processes are started and not waited for. The timeout is not used.
		public int FMTWorkExecute(string product, string project, string work, string parameters, string user, bool wait, int timeout, int workType)
		{
			error = trace = "";
			errorCode = 0;
			try
			{
				XmlElement e = Get(Get(Get(Load(), "/apifmt/product", "name", product), "project", "name", project), "work", "name", work);
				string exe = e.GetAttribute("exe");
				string beside = Path.Combine(Path.GetDirectoryName(new Uri(typeof(CFFmtRun).Assembly.CodeBase).LocalPath), exe);
				bool async = (workType & 10) != 0;
				foreach (XmlElement task in e.SelectNodes("task"))
				{
					ProcessStartInfo start = new ProcessStartInfo(File.Exists(beside) ? beside : exe, task.GetAttribute("parameters") + " " + parameters);
					start.UseShellExecute = false;
					start.RedirectStandardOutput = start.RedirectStandardError = !async;
					Process process = Process.Start(start);
					if (async)
						continue;
					trace += process.StandardOutput.ReadToEnd();
					string message = process.StandardError.ReadToEnd();
					process.WaitForExit();
					if (process.ExitCode != 0)
					{
						error = message.Trim();
						return errorCode = process.ExitCode;
					}
				}
				return 0;
			}
			catch (Exception e)
			{
				error = e.Message;
				return errorCode = e is COMException ? ((COMException)e).ErrorCode : e is Win32Exception ? ((Win32Exception)e).NativeErrorCode : 1;
			}
			finally
			{
				Log(product + "/" + project + "/" + work + " " + parameters);
			}
		}

		// With the setting "Debug" at y, each run is written to apifmt.log in the temporary folder.
		private void Log(string run)
		{
			if ("y".Equals(Setting("Debug"), StringComparison.OrdinalIgnoreCase))
				File.AppendAllText(Path.Combine(Path.GetTempPath(), "apifmt.log"), DateTime.Now + " " + run + ": " + errorCode + Environment.NewLine + trace + error + Environment.NewLine);
		}

		public void FMTGetErrorString(out string message, out int code)
		{
			message = error;
			code = errorCode;
		}

		public string FMTReadTraceEx()
		{
			return trace;
		}

		#endregion
	}

	public class CFFmtRunClass : CFFmtRun { }
}
