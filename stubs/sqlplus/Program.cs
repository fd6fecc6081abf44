// Stand-in for the Oracle command-line tool sqlplus, run as "sqlplus -S -L /NOLOG @script": runs the script's
// statements on the local MariaDB that stands for the Oracle server, through UMAPILib.UMAPIConnection, and writes
// to its output what it did. "CONNECT user/password@datasource" opens the connection; a statement ends with ";"
// at the end of a line, a block (DECLARE, BEGIN, CREATE ... PROCEDURE ...) with "/" alone on a line; SET is not
// needed here; COMMIT commits; EXIT ends. A query's rows follow a line of dashes and end at a blank line.
// Errors are written "ORA-nnnnn: message".
using System;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UMAPILib;

namespace sqlplus
{
	class Program
	{
		static DbConnection connection;

		static int Main(string[] args)
		{
			string script = Array.Find(args, a => a.StartsWith("@")).Substring(1).Trim('"');
			StringBuilder statement = new StringBuilder();
			bool block = false;
			foreach (string raw in File.ReadAllLines(script))
			{
				string line = raw.Trim().TrimStart('\uFEFF');
				Match connect = Regex.Match(line, @"^CONNECT\s+([^/\s]+)/([^@\s]*)@(\S+)", RegexOptions.IgnoreCase);
				if (statement.Length == 0 && connect.Success)
				{
					connection = UMAPIConnection.CreateAndOpenDbConnection(String.Format("Provider=OraOLEDB.Oracle;Data Source={0};user id={1};password={2};", connect.Groups[3].Value, connect.Groups[1].Value, connect.Groups[2].Value), "", false);
					Console.WriteLine("Connected.");
				}
				else if (statement.Length == 0 && Regex.IsMatch(line, @"^(SET|PROMPT|SPOOL)\b", RegexOptions.IgnoreCase))
					continue;
				else if (statement.Length == 0 && Regex.IsMatch(line, @"^EXIT\b", RegexOptions.IgnoreCase))
					break;
				else if (line == "/")
				{
					Execute(statement.ToString());
					statement.Length = 0;
					block = false;
				}
				else if (line.Length > 0)
				{
					if (statement.Length == 0)
						block = Regex.IsMatch(line, @"^(DECLARE|BEGIN|CREATE\s+(OR\s+REPLACE\s+)?(PROCEDURE|FUNCTION|PACKAGE|TRIGGER))\b", RegexOptions.IgnoreCase);
					statement.AppendLine(raw);
					if (!block && line.EndsWith(";"))
					{
						Execute(statement.ToString().TrimEnd().TrimEnd(';'));
						statement.Length = 0;
					}
				}
			}
			if (connection != null)
				connection.Close();
			return 0;
		}

		static void Execute(string sql)
		{
			if (sql.Trim().Length == 0)
				return;
			try
			{
				DbCommand command = connection.CreateCommand();
				command.CommandText = sql;
				using (DbDataReader reader = command.ExecuteReader())
				{
					if (reader.FieldCount == 0)
						return;
					string[] names = new string[reader.FieldCount];
					for (int i = 0; i < names.Length; i++)
						names[i] = reader.GetName(i);
					Console.WriteLine(String.Join(" ", names));
					Console.WriteLine(new string('-', String.Join(" ", names).Length));
					while (reader.Read())
					{
						object[] values = new object[reader.FieldCount];
						reader.GetValues(values);
						Console.WriteLine(String.Join(" ", values));
					}
					Console.WriteLine();
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("ORA-20000: {0}", e.Message);
			}
		}
	}
}
