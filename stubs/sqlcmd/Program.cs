// Stand-in for the SQL Server command-line tool sqlcmd (also run as osql and isqlw): runs a prepared script
// on the local MariaDB that stands for SQL Server, through UMAPILib.UMAPIConnection, and writes what it did
// to the output file. Options: -S server -d database -U login -P password | -E, -i script -o output, -b.
// Batches end at GO lines. The control batches that the script adaptors add are understood:
// "if @@error!=0 EXEC RAISERROR_ANDSTOP" (stop after a failed batch), SET XACT_ABORT ON,
// BEGIN TRANSACTION, and the closing "IF @@TRANCOUNT > 0" block (commit, or report the cancel).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UMAPILib;

namespace sqlcmd
{
	class Program
	{
		static int Main(string[] args)
		{
			Dictionary<string, string> options = new Dictionary<string, string>();
			for (int i = 0; i < args.Length; i++)
				options[args[i].ToLower()] = (i + 1 < args.Length && !args[i + 1].StartsWith("-")) ? args[++i] : "";
			TextWriter output = options.ContainsKey("-o") ? new StreamWriter(options["-o"]) : Console.Out;
			try
			{
				return Run(options, output);
			}
			catch (Exception e)
			{
				output.WriteLine("Msg 18456, Level 16, State 1\n{0}", e.Message);
				return 1;
			}
			finally
			{
				output.Close();
			}
		}

		static string Option(Dictionary<string, string> options, string name)
		{
			string value;
			return options.TryGetValue(name, out value) ? value : "";
		}

		static int Run(Dictionary<string, string> options, TextWriter output)
		{
			string server = Option(options, "-s");
			string database = Option(options, "-d");
			string credentials = options.ContainsKey("-e") ? "Integrated Security=SSPI;" : String.Format("user id={0};password={1};", Option(options, "-u"), Option(options, "-p"));
			DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection(String.Format("Provider=SQLNCLI;Data Source={0};{1}", server, credentials), database, database.Length > 0);
			bool stopOnError = options.ContainsKey("-b");
			bool failed = false;
			DbTransaction transaction = null;

			foreach (string batch in Batches(File.ReadAllText(options["-i"])))
			{
				string text = batch.Trim();
				if (text.Length == 0)
					continue;
				Match raise = Regex.Match(text, @"^if\s+@@error\s*!=\s*0\s+EXEC\s+RAISERROR_ANDSTOP\s+'(.*)'", RegexOptions.IgnoreCase);
				if (raise.Success)
				{
					if (!failed)
						continue;
					output.WriteLine(raise.Groups[1].Value);
					if (transaction != null)
						transaction.Rollback();
					return 1;
				}
				if (Regex.IsMatch(text, @"^SET\s+XACT_ABORT\s+ON$", RegexOptions.IgnoreCase))
					continue;
				if (Regex.IsMatch(text, @"^BEGIN\s+TRANSACTION\b", RegexOptions.IgnoreCase))
				{
					transaction = connection.BeginTransaction();
					continue;
				}
				if (Regex.IsMatch(text, @"^IF\s+@@TRANCOUNT\s*>\s*0", RegexOptions.IgnoreCase))
				{
					if (transaction != null)
					{
						output.WriteLine("COMMIT TRANSACTION MAJPROD");
						Execute(connection, transaction, "DROP TABLE DBINSTTRANSAC", output);
						transaction.Commit();
						transaction = null;
					}
					else
						output.WriteLine("TRANSACTION MAJPROD CANCELED");
					continue;
				}
				failed = false;
				try
				{
					Execute(connection, transaction, Regex.Replace(text, @"\bgetdate\(\)", "NOW()", RegexOptions.IgnoreCase), output);
				}
				catch (DbException e)
				{
					failed = true;
					output.WriteLine("Msg 50000, Level 16, State 1, Server {0}\n{1}", server, e.Message);
					if (stopOnError)
					{
						if (transaction != null)
							transaction.Rollback();
						return 1;
					}
				}
			}
			if (transaction != null)
				transaction.Commit();
			connection.Close();
			return 0;
		}

		static IEnumerable<string> Batches(string script)
		{
			StringBuilder batch = new StringBuilder();
			foreach (string line in script.Split('\n'))
			{
				// the adaptors' closing block follows the script's last statements in the same batch
				if (Regex.IsMatch(line, @"^IF\s+@@TRANCOUNT\s*>\s*0", RegexOptions.IgnoreCase) && batch.Length > 0)
				{
					yield return batch.ToString();
					batch.Length = 0;
				}
				if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
				{
					yield return batch.ToString();
					batch.Length = 0;
				}
				else
					batch.AppendLine(line.TrimEnd('\r'));
			}
			yield return batch.ToString();
		}

		static void Execute(DbConnection connection, DbTransaction transaction, string sql, TextWriter output)
		{
			DbCommand command = connection.CreateCommand();
			command.Transaction = transaction;
			command.CommandText = sql;
			using (DbDataReader reader = command.ExecuteReader())
			{
				do
				{
					int rows = 0;
					if (reader.FieldCount > 0)
					{
						string[] names = new string[reader.FieldCount];
						for (int i = 0; i < names.Length; i++)
							names[i] = reader.GetName(i);
						output.WriteLine(String.Join(" ", names));
						output.WriteLine(new string('-', Math.Max(1, String.Join(" ", names).Length)));
						while (reader.Read())
						{
							object[] values = new object[reader.FieldCount];
							reader.GetValues(values);
							output.WriteLine(String.Join(" ", values));
							rows++;
						}
					}
					else
						rows = reader.RecordsAffected;
					output.WriteLine("({0} rows affected)", Math.Max(rows, 0));
				}
				while (reader.NextResult());
			}
		}
	}
}
