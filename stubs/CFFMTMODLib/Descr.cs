// Stand-in for the format run-time COM library CFFMTMODLib: the descriptors of products, projects, works,
// tasks, families and formats that its calls fill and read, each read from and written to its element
// of the run-time's XML store.
using System.Collections;
using System.Xml;

namespace CFFMTMODLib
{
	public abstract class Descr
	{
		internal abstract void Read(XmlElement e);
		internal virtual void Write(XmlElement e) { }

		internal static int Int(XmlElement e, string name)
		{
			int value;
			int.TryParse(e.GetAttribute(name), out value);
			return value;
		}

		internal static void Set(XmlElement e, string name, object value)
		{
			e.SetAttribute(name, value == null ? "" : value.ToString());
		}
	}

	public class ProductDescr : Descr
	{
		public int ID, OriginID;
		public string Name, Comment;

		internal override void Read(XmlElement e)
		{
			ID = Int(e, "id"); OriginID = Int(e, "origin"); Name = e.GetAttribute("name"); Comment = e.GetAttribute("comment");
		}

		internal override void Write(XmlElement e)
		{
			Set(e, "origin", OriginID); Set(e, "name", Name); Set(e, "comment", Comment);
		}
	}

	public class ProductDescrClass : ProductDescr { }

	public class Family : ProductDescr { }

	public class FamilyClass : Family { }

	public class FormatDescr : Descr
	{
		public int ID, Licence;
		public string Name, Description;

		internal override void Read(XmlElement e)
		{
			ID = Int(e, "id"); Licence = Int(e, "licence"); Name = e.GetAttribute("name"); Description = e.GetAttribute("description");
		}
	}

	public class FormatDescrClass : FormatDescr { }

	public class ProjectDescr : Descr
	{
		public int ID, ProductID, FamilyID, FormatID, Type, OriginID, Licence;
		public string Name, Comment;

		internal override void Read(XmlElement e)
		{
			ID = Int(e, "id"); ProductID = Int((XmlElement)e.ParentNode, "id"); FamilyID = Int(e, "family"); FormatID = Int(e, "format");
			Type = Int(e, "type"); OriginID = Int(e, "origin"); Licence = Int(e, "licence"); Name = e.GetAttribute("name"); Comment = e.GetAttribute("comment");
		}

		internal override void Write(XmlElement e)
		{
			Set(e, "family", FamilyID); Set(e, "format", FormatID); Set(e, "type", Type); Set(e, "origin", OriginID);
			Set(e, "name", Name); Set(e, "comment", Comment);
		}
	}

	public class ProjectDescrClass : ProjectDescr { }

	public class TaskDescr
	{
		public string parameters;
	}

	public class TaskDescrClass : TaskDescr { }

	public class WorkDescr : Descr
	{
		public string Name, Comment, ExeName;
		public int WorkType, OriginID;
		internal int ProjectID;
		private ArrayList tasks = new ArrayList();

		// number of tasks; setting it cuts the list (a work keeps at least one task) or pads it
		public short Projects
		{
			get { return (short)tasks.Count; }
			set
			{
				while (tasks.Count > value) tasks.RemoveAt(tasks.Count - 1);
				while (tasks.Count < value) tasks.Add("");
			}
		}

		public void GetTask(short index, TaskDescr task)
		{
			task.parameters = (string)tasks[index];
		}

		public void PutWork(short index, string work, string parameters, string options)
		{
			if (index >= tasks.Count) Projects = (short)(index + 1);
			tasks[index] = parameters;
		}

		public void AddWork(string work, string parameters, string options)
		{
			tasks.Add(parameters);
		}

		internal override void Read(XmlElement e)
		{
			ProjectID = Int((XmlElement)e.ParentNode, "id"); Name = e.GetAttribute("name"); Comment = e.GetAttribute("comment");
			ExeName = e.GetAttribute("exe"); WorkType = Int(e, "type"); OriginID = Int(e, "origin");
			tasks.Clear();
			foreach (XmlElement task in e.SelectNodes("task"))
				tasks.Add(task.GetAttribute("parameters"));
		}

		internal override void Write(XmlElement e)
		{
			Set(e, "name", Name); Set(e, "comment", Comment); Set(e, "exe", ExeName); Set(e, "type", WorkType); Set(e, "origin", OriginID);
			foreach (XmlNode task in e.SelectNodes("task"))
				e.RemoveChild(task);
			foreach (string parameters in tasks)
				Set((XmlElement)e.AppendChild(e.OwnerDocument.CreateElement("task")), "parameters", parameters);
		}
	}

	public class WorkDescrClass : WorkDescr { }
}
