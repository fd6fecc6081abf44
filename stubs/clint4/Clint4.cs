// Stand-in for the conversion engine clint4.exe and its scripts, which the conversion web service (011)
// runs; neither can be had. It knows a script by its file name and reads no script file. Called as:
//   clint4 -i<scripts>Common <scripts>e_rel120\AFB120E_2_NEXTBKMVT_Main.cli <input> <output>
//     turns a bank statement file of 120-character records (01 old balance, 04 entry, 05 entry
//     complement, 07 new balance) into the statement data <output> and its log <output>.LOG, both JSON;
//     the stand-in has no other statement or ledger script: for those the log says so (Done false).
//   clint4 -i<scripts>Payment GetClintFile.cli <regime>
//     prints the payment script of that regime, PAY<regime>.cli.
//   clint4 -i<scripts>Payment PAY<regime>.cli <input> <work dir> -outputfile:<f> -linkfile:<l> -cset:<charset>
//     appends the records that follow the input's header line (the regime) to <f>, in the charset, and
//     writes to <l>, when named, each record's number in <f> and its line in the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web.Script.Serialization;

namespace clint4
{
	public class Clint4
	{
		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("clint4: usage: clint4 -i<include> <script> <arguments>");
				return 1;
			}
			string script = args[1].Substring(args[1].LastIndexOfAny(new[] { '\\', '/' }) + 1);
			if (script == "GetClintFile.cli")
			{
				Console.WriteLine("PAY{0}.cli", int.Parse(args[2]));
				return 0;
			}
			if (script.StartsWith("PAY"))
				return Payment(args);
			return Statement(script, args[2], args[3]);
		}

		private static int Payment(string[] args)
		{
			string output = null, link = null, cset = null;
			foreach (string arg in args)
			{
				if (arg.StartsWith("-outputfile:")) output = arg.Substring(12);
				if (arg.StartsWith("-linkfile:")) link = arg.Substring(10);
				if (arg.StartsWith("-cset:")) cset = arg.Substring(6);
			}
			string[] lines = File.ReadAllLines(args[2]);
			Encoding encoding = string.IsNullOrEmpty(cset) ? new UTF8Encoding(false) : Encoding.GetEncoding(cset);
			StringBuilder links = new StringBuilder();
			using (StreamWriter writer = new StreamWriter(output, true, encoding))
				for (int i = 1; i < lines.Length; i++)
				{
					writer.WriteLine(lines[i]);
					links.AppendFormat("{0};{1}", i, i + 1).AppendLine();
				}
			if (!string.IsNullOrEmpty(link))
				File.WriteAllText(link, links.ToString());
			Console.WriteLine("clint4: {0}: {1} record(s) written to {2}", args[1], lines.Length - 1, output);
			return 0;
		}

		private static int Statement(string script, string input, string output)
		{
			DateTime start = DateTime.Now;
			var data = new Dictionary<string, object> { { "LogFileAddress", output + ".LOG" }, { "GenericType", "BS" }, { "SourceType", "AFB120" }, { "SourceAddress", input } };
			var log = new Dictionary<string, object> { { "LogFileAddress", output + ".LOG" }, { "ProcessName", "clint4" }, { "ScriptName", script },
				{ "ProcessVersion", "stand-in" }, { "FileIn", input }, { "FileOut", output }, { "ScriptParameters", "" }, { "ErrorCode", 0 }, { "ErrorString", "" }, { "ErrorMessage", "" } };
			var statements = new List<object>();
			int entries = 0;
			try
			{
				if (!script.StartsWith("AFB120"))
					throw new NotSupportedException("script " + script + " is not in the clint4 stand-in");
				string[] lines = File.ReadAllLines(input);
				Dictionary<string, object> statement = null, entry = null;
				for (int i = 0; i < lines.Length; i++)
				{
					string r = lines[i];
					if (r.Length == 0) continue;
					if (r.Length < 120) throw new FormatException(string.Format("line {0}: {1} characters, 120 expected", i + 1, r.Length));
					int decimals = r[19] - '0';
					string currency = r.Substring(16, 3);
					switch (r.Substring(0, 2))
					{
						case "01":
							statement = new Dictionary<string, object> { { "SourcePosition", i + 1 }, { "StatementId", statements.Count + 1 }, { "ElectronicSequenceNumber", statements.Count + 1 },
								{ "AccountId", r.Substring(2, 5) + r.Substring(11, 5) + r.Substring(21, 11) }, { "AccountCurrency", currency }, { "CreationDateTime", start.ToString("s") } };
							Balance(statement, "Opening", r, decimals, currency);
							statement["Entry"] = new List<object>();
							statements.Add(statement);
							if (!data.ContainsKey("AccountId")) data["AccountId"] = statement["AccountId"];
							break;
						case "04":
							decimal amount = Amount(r, decimals);
							entry = new Dictionary<string, object> { { "StatementEntryId", ++entries }, { "Amount", Math.Abs(amount) }, { "Currency", currency }, { "CreditIndicator", amount >= 0 },
								{ "BookingDateTime", Date(r, 34) }, { "ValueDateTime", Date(r, 42) }, { "BankTransactionCode", r.Substring(32, 2) },
								{ "AdditionalInformation", r.Substring(48, 31).Trim() }, { "AccountServicerReference", r.Substring(104, 16).Trim() } };
							((List<object>)Open(statement, i)["Entry"]).Add(entry);
							break;
						case "05":
							if (entry == null) throw new FormatException(string.Format("line {0}: complement without entry", i + 1));
							entry["AdditionalTransactionInformation"] = ((entry.ContainsKey("AdditionalTransactionInformation") ? entry["AdditionalTransactionInformation"] + " " : "") + r.Substring(48, 70).Trim());
							break;
						case "07":
							Balance(Open(statement, i), "Closing", r, decimals, currency);
							statement["NumberOfTransactions"] = ((List<object>)statement["Entry"]).Count;
							statement = null;
							entry = null;
							break;
						default:
							throw new FormatException(string.Format("line {0}: record code '{1}' unknown", i + 1, r.Substring(0, 2)));
					}
				}
				data["Statement"] = statements;
				log["Done"] = data["Done"] = true;
			}
			catch (Exception e)
			{
				log["Done"] = data["Done"] = false;
				log["ErrorCode"] = e is NotSupportedException ? 1 : 2;
				log["ErrorString"] = e.GetType().Name;
				log["ErrorMessage"] = e.Message;
			}
			log["NbofStatements"] = statements.Count;
			log["NbofEntries"] = entries;
			log["TimeStampStart"] = start.ToString("s");
			log["TimeStampEnd"] = DateTime.Now.ToString("s");
			log["ElapsedTime"] = (DateTime.Now - start).ToString();
			JavaScriptSerializer json = new JavaScriptSerializer();
			File.WriteAllText(output, json.Serialize(data));
			File.WriteAllText(output + ".LOG", json.Serialize(log));
			Console.WriteLine("clint4: {0}: {1} statement(s), {2} entries, {3}", script, statements.Count, entries, log["ErrorMessage"]);
			return (bool)log["Done"] ? 0 : 2;
		}

		private static Dictionary<string, object> Open(Dictionary<string, object> statement, int line)
		{
			if (statement == null) throw new FormatException(string.Format("line {0}: record outside a statement", line + 1));
			return statement;
		}

		private static void Balance(Dictionary<string, object> statement, string name, string r, int decimals, string currency)
		{
			decimal amount = Amount(r, decimals);
			statement[name + "BalanceAmount"] = Math.Abs(amount);
			statement[name + "BalanceCurrency"] = currency;
			statement[name + "BalanceCreditIndicator"] = amount >= 0;
			statement[name + "BalanceDateTime"] = Date(r, 34);
		}

		// 14 characters from column 91, the last one holding the last digit and the sign: '{' and A-I for 0-9 positive, '}' and J-R negative.
		private static decimal Amount(string r, int decimals)
		{
			char last = r[103];
			int digit = last == '{' || last == '}' ? 0 : last >= 'J' ? last - 'J' + 1 : last - 'A' + 1;
			if (last != '{' && last != '}' && (last < 'A' || last > 'R'))
				throw new FormatException("amount '" + r.Substring(90, 14) + "' not signed");
			decimal amount = decimal.Parse(r.Substring(90, 13) + digit, CultureInfo.InvariantCulture);
			for (int i = 0; i < decimals; i++) amount /= 10;
			return last == '}' || (last >= 'J' && last <= 'R') ? -amount : amount;
		}

		// DDMMYY at the given 0-based column
		private static string Date(string r, int column)
		{
			return DateTime.ParseExact(r.Substring(column, 6), "ddMMyy", CultureInfo.InvariantCulture).ToString("s");
		}
	}
}
