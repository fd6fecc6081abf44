// Example of the conversion client library: through DtsConvertor and the service that the setting
// HKLM\Software\RALDEVIO\DTS WebServerURL names, it lists the source formats and the entry fields (bs, gl),
// then imports a bank statement file (statement.afb beside it, or the first argument) in the format
// DTS_BS_CONVERT_AFB120 (or the second argument) and prints what the service returns for it.
using System;
using System.Collections.Generic;
using System.IO;
using Sage.Eb.Dts;
using Sage.Eb.Dts.Client;

namespace DtsExample
{
	public class Program
	{
		public static int Main(string[] args)
		{
			string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "statement.afb");
			string format = args.Length > 1 ? args[1] : "DTS_BS_CONVERT_AFB120";
			IDtsConvertor convertor = new DtsConvertor();
			Console.WriteLine("Service: {0}", Tools.GetServerAddress());

			IOutcome<List<ISourceFormat>> formats = convertor.SupportedSourceFormats();
			Console.WriteLine("Source formats: {0}", formats.Done ? formats.Result.Count.ToString() : formats.ErrorMessage);
			if (formats.Done)
				foreach (ISourceFormat f in formats.Result)
					Console.WriteLine("  {0,-24} {1,-20} {2}", f.Name, f.Description, f.Version);

			foreach (string type in new[] { "bs", "gl" })
			{
				IOutcome<Dictionary<string, IEntryFieldInfo>> fields = convertor.EntryFields(type);
				Console.WriteLine("Entry fields ({0}): {1}", type, fields.Done ? fields.Result.Count.ToString() : fields.ErrorMessage);
				if (fields.Done)
					foreach (KeyValuePair<string, IEntryFieldInfo> field in fields.Result)
						if (field.Value.Mandatory)
							Console.WriteLine("  {0,-24} {1,-8} mandatory", field.Key, field.Value.FieldType.Name);
			}

			IOutcome<ISet<IBankStatementEntry>> import = convertor.Import(format, new FileInfo(file), (ISet<IBankStatementEntry>)new HashSet<IBankStatementEntry>());
			Console.WriteLine("Import of {0} as {1}: done {2}, error {3}", file, format, import.Done, import.ErrorCode);
			if (!string.IsNullOrEmpty(import.ErrorMessage))
				Console.WriteLine("  {0}", import.ErrorMessage);
			if (import.Result != null)
				foreach (IBankStatementEntry statement in import.Result)
				{
					Console.WriteLine("  Account {0} {1}: {2:d} {3} -> {4:d} {5}", statement.AccountId, statement.AccountCurrency,
						statement.OpeningBalanceDateTime, statement.OpeningBalanceAmount, statement.ClosingBalanceDateTime, statement.ClosingBalanceAmount);
					if (statement.StatementLineList.Result != null)
						foreach (IBankStatementLineEntry entry in statement.StatementLineList.Result)
							Console.WriteLine("    {0:d} {1}{2} {3}", entry.BookingDateTime, entry.CreditIndicator ? "+" : "-", entry.Amount, entry.AdditionalInformation);
				}
			return import.Done ? 0 : 1;
		}
	}
}
