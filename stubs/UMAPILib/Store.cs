// Stand-in for the suite's user-management library UMAPILib: reads and writes its UM_* tables in the
// workgroup database (the current "CS" data link), with parameters; settings live in UM_SETTINGS.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace UMAPILib
{
	internal static class Store
	{
		private static DbCommand Command(DbConnection connection, string sql, object[] args)
		{
			DbCommand command = connection.CreateCommand();
			command.CommandText = sql;
			foreach (object arg in args)
			{
				DbParameter parameter = command.CreateParameter();
				parameter.Value = arg ?? DBNull.Value;
				command.Parameters.Add(parameter);
			}
			return command;
		}

		internal static int Exec(string sql, params object[] args)
		{
			using (DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection())
				return Command(connection, sql, args).ExecuteNonQuery();
		}

		internal static object Scalar(string sql, params object[] args)
		{
			using (DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection())
			{
				object value = Command(connection, sql, args).ExecuteScalar();
				return value == DBNull.Value ? null : value;
			}
		}

		internal static DataTable Query(string sql, params object[] args)
		{
			using (DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection())
			using (DbDataReader reader = Command(connection, sql, args).ExecuteReader())
			{
				DataTable table = new DataTable();
				table.Load(reader);
				return table;
			}
		}

		internal static string Text(DataRow row, string column)
		{
			return row[column] == DBNull.Value ? "" : row[column].ToString();
		}

		internal static DateTime Date(DataRow row, string column, DateTime none)
		{
			return row[column] == DBNull.Value ? none : Convert.ToDateTime(row[column]);
		}

		#region Settings
		internal static string Setting(string name, string defaultValue)
		{
			object value = Scalar("SELECT SETTING_VALUE FROM UM_SETTINGS WHERE SETTING_NAME = ?", name);
			return value == null ? defaultValue : value.ToString();
		}

		internal static void SetSetting(string name, object value)
		{
			Exec("DELETE FROM UM_SETTINGS WHERE SETTING_NAME = ?", name);
			Exec("INSERT INTO UM_SETTINGS (SETTING_NAME, SETTING_VALUE) VALUES (?, ?)", name, Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		internal static int IntSetting(string name, int defaultValue)
		{
			return int.Parse(Setting(name, defaultValue.ToString()));
		}

		internal static bool BoolSetting(string name, bool defaultValue)
		{
			return bool.Parse(Setting(name, defaultValue.ToString()));
		}

		internal static TimeSpan SpanSetting(string name)
		{
			return TimeSpan.FromTicks(long.Parse(Setting(name, TimeSpan.MinValue.Ticks.ToString())));
		}
		#endregion
	}
}
