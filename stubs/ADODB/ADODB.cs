// Stand-in for ADODB (ActiveX Data Objects): the connection, command and forward-only recordset that the
// program opens with a data link's OLE DB connection string; the connection is made by UMAPILib.UMAPIConnection
// on the local MariaDB that stands for the data link's server.
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using UMAPILib;

namespace ADODB
{
	public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1 }
	public enum ConnectOptionEnum { adConnectUnspecified = -1, adAsyncConnect = 16 }
	public enum CommandTypeEnum { adCmdUnspecified = -1, adCmdText = 1 }

	public class Connection
	{
		internal DbConnection connection;

		public int State
		{
			get { return (int)(connection != null && connection.State == System.Data.ConnectionState.Open ? ObjectStateEnum.adStateOpen : ObjectStateEnum.adStateClosed); }
		}

		public void Open(string connectionString, string userID, string password, int options)
		{
			try
			{
				connection = UMAPIConnection.CreateAndOpenDbConnection(connectionString, "", false);
			}
			catch (DbException e)
			{
				throw new COMException(e.Message, e.ErrorCode);
			}
		}

		public void Close()
		{
			connection.Close();
			connection = null;
		}
	}

	public class Command
	{
		public Connection ActiveConnection { get; set; }
		public string CommandText { get; set; }

		public Recordset Execute(out object recordsAffected, ref object parameters, int options)
		{
			DbCommand command = ActiveConnection.connection.CreateCommand();
			command.CommandText = CommandText;
			DataTable table = new DataTable();
			try
			{
				using (DbDataReader reader = command.ExecuteReader())
				{
					table.Load(reader);
					recordsAffected = reader.RecordsAffected;
				}
			}
			catch (DbException e)
			{
				// ADO reports the provider's errors as COM errors.
				throw new COMException(e.Message, e.ErrorCode);
			}
			return new Recordset(table);
		}
	}

	public class Recordset
	{
		private DataTable table;
		private int row;

		internal Recordset(DataTable table)
		{
			this.table = table;
		}

		public bool EOF
		{
			get { return row >= table.Rows.Count; }
		}

		/// <summary>The value of a field of the current row; counts as int, as the OLE DB providers give them</summary>
		public object this[object index]
		{
			get
			{
				object value = index is string ? table.Rows[row][(string)index] : table.Rows[row][Convert.ToInt32(index)];
				return value is long ? (object)Convert.ToInt32(value) : value;
			}
		}

		public void Close()
		{
		}
	}
}
