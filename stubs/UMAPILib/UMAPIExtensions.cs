// Stand-in for UMAPILib's UMAPIExtensions: commands and data adapters on a connection that UMAPIConnection
// opened, taking the SQL forms the suite's code sends: "?" positional parameters, added in their order with
// ParametersAdd, and "DELETE <table> WHERE ...", to which MariaDB needs a FROM.
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace UMAPILib
{
	public static class UMAPIExtensions
	{
		public static DbCommand CreateCommand(this DbConnection connection, string sql)
		{
			DbCommand command = connection.CreateCommand();
			command.SetCommandText(sql);
			return command;
		}

		public static DbDataAdapter CreateDataAdapter(this DbConnection connection)
		{
			return new MySqlDataAdapter();
		}

		public static DbDataAdapter CreateDataAdapter(this DbConnection connection, string select)
		{
			DbDataAdapter adapter = new MySqlDataAdapter();
			adapter.SelectCommand = connection.CreateCommand(select);
			return adapter;
		}

		public static void SetCommandText(this DbCommand command, string sql)
		{
			command.CommandText = Regex.Replace(sql, @"^(\s*DELETE)\s+(?!FROM\s)", "$1 FROM ", RegexOptions.IgnoreCase);
		}

		// The parameter takes its value from its source column when a data adapter updates a table.
		public static void ParametersAdd(this DbCommand command, UMAPIDbParameter parameter)
		{
			DbParameter dbParameter = command.CreateParameter();
			dbParameter.ParameterName = parameter.Name;
			dbParameter.Size = parameter.Size;
			dbParameter.SourceColumn = parameter.SourceColumn;
			command.Parameters.Add(dbParameter);
		}
	}

	// A command parameter: its name, its OLE DB and SQL Server types (the server here takes the value's own
	// type), its size and its source column.
	public class UMAPIDbParameter
	{
		public readonly string Name;
		public readonly int Size;
		public readonly string SourceColumn;

		public UMAPIDbParameter(string name, OleDbType oleDbType, SqlDbType sqlDbType, int size, string sourceColumn)
		{
			Name = name;
			Size = size;
			SourceColumn = sourceColumn;
		}
	}
}
