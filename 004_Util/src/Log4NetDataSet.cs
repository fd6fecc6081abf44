/*
 * Builds an empty DataSet shaped like log4net XmlLayout output. The root element is "events" with
 * prefix log4net in the log4net events namespace, and it holds one "event" table: six metadata
 * columns are XML attributes, while message and exception are child elements in that namespace.
 */
using System;
using System.Data;

namespace Util
{
	/// <summary>
	/// DataSet typé des événements écrits par le XmlLayout de log4net (log4net:event).
	/// </summary>
	public class Log4NetDataSet : DataSet
	{
		public const string Log4NetNamespace = "http://logging.apache.org/log4net/schemas/log4net-events-1.2";

		private DataTable tableEvent;

		public Log4NetDataSet()
		{
			DataSetName = "events";
			Namespace = Log4NetNamespace;
			Prefix = "log4net";
			tableEvent = new DataTable("event", Log4NetNamespace);
			tableEvent.Prefix = "log4net";
			// Attribute mapping makes ReadXml and WriteXml treat these six columns as attributes
			// of each event element.
			foreach (string attribute in new string[] { "logger", "timestamp", "level", "thread", "domain", "username" })
			{
				tableEvent.Columns.Add(attribute, typeof(string)).ColumnMapping = MappingType.Attribute;
			}
			DataColumn message = tableEvent.Columns.Add("message", typeof(string));
			message.Namespace = Log4NetNamespace;
			DataColumn exception = tableEvent.Columns.Add("exception", typeof(string));
			exception.Namespace = Log4NetNamespace;
			Tables.Add(tableEvent);
		}

		public DataTable _event
		{
			get { return tableEvent; }
		}
	}
}
