/*
 * Tests of the conversion client and of the conversion web service, run against a service process
 * that the DtsService fixture starts once for the test class and kills after the last test. The
 * fixture finds the checkout, launches the web server under mono at the host and port of the
 * client's configured address, and polls the client until the service answers. Client-side tests
 * go through DtsConvertor. The pay-file tests post JSON straight to the service, with
 * gzip-and-base64 payloads built by Zip and read back by Unzip.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using Sage.Eb.Dts;
using Sage.Eb.Dts.Client;
using Xunit;

namespace Tests
{
	// The conversion web service (011) hosted on loopback as the README starts it, at the address of the client's setting.
	public class DtsService : IDisposable
	{
		/// <summary>
		/// Checkout root, found from the test output folder; tests use it to reach the example
		/// files.
		/// </summary>
		public readonly string Root;
		private readonly Process host;

		public DtsService()
		{
			Root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up one folder at a time until the solution file is found. TrimEnd drops the
			// trailing '/', since GetDirectoryName of a path ending in '/' returns the same folder
			// and the loop would never advance. If no ancestor holds the file, Root ends as null
			// and Path.Combine throws.
			while (!File.Exists(Path.Combine(Root, "fenvatec.sln")))
				Root = Path.GetDirectoryName(Root.TrimEnd('/'));
			Uri address = new Uri(Tools.GetServerAddress());
			// The service folder argument is relative to WorkingDirectory, the checkout root;
			// UseShellExecute must be false for EnvironmentVariables to apply.
			ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("stubs/xsp4/bin/xsp4.exe --address {0} --port {1} --root 011_SageDTSServer", address.Host, address.Port))
				{ WorkingDirectory = Root, UseShellExecute = false };
			// MONO_IOMAP=all makes Mono resolve file paths case-insensitively and accept
			// backslashes.
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			host = Process.Start(start);
			// Up to 120 polls 500 ms apart, about 60 seconds; if the service never answers, the
			// loop simply ends and the tests fail on their own calls.
			for (int i = 0; i < 120 && !new DtsConvertor().SupportedSourceFormats().Done; i++)
				System.Threading.Thread.Sleep(500);
		}

		public void Dispose()
		{
			// WaitForExit after Kill makes sure the process is gone, and its port free, before
			// another fixture starts a server.
			host.Kill();
			host.WaitForExit();
		}

		public Dictionary<string, object> Post(string operation, string json)
		{
			using (WebClient client = new WebClient())
			{
				client.Headers.Add("Content-Type", "application/json; charset=utf-8");
				// JavaScriptSerializer returns numbers as int and nested objects as
				// Dictionary<string, object>, which is what the error assertions cast to and
				// compare with.
				return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(client.UploadString(Tools.GetServerAddress() + "/" + operation, json));
			}
		}
	}

	public class DtsTests : IClassFixture<DtsService>
	{
		private readonly DtsService service;

		public DtsTests(DtsService service)
		{
			this.service = service;
		}

		private static string Zip(string text)
		{
			using (MemoryStream zipped = new MemoryStream())
			{
				// The GZipStream is closed before ToArray so that its final block and footer are
				// in the buffer; ToArray still works on the closed MemoryStream.
				using (GZipStream gzip = new GZipStream(zipped, CompressionMode.Compress))
				{
					byte[] bytes = Encoding.UTF8.GetBytes(text);
					gzip.Write(bytes, 0, bytes.Length);
				}
				return Convert.ToBase64String(zipped.ToArray());
			}
		}

		// The bytes as they are, one character each.
		private static string Unzip(object base64)
		{
			// The false turns off byte-order-mark detection, so a UTF-8 mark in the data stays as
			// the three characters it is made of.
			using (GZipStream gzip = new GZipStream(new MemoryStream(Convert.FromBase64String((string)base64)), CompressionMode.Decompress))
				return new StreamReader(gzip, Encoding.GetEncoding("ISO-8859-1"), false).ReadToEnd();
		}

		[Fact]
		public void SourceFormatsAndEntryFieldsAreListed()
		{
			IDtsConvertor convertor = new DtsConvertor();
			IOutcome<List<ISourceFormat>> formats = convertor.SupportedSourceFormats();
			IOutcome<Dictionary<string, IEntryFieldInfo>> bs = convertor.EntryFields("bs");
			IOutcome<Dictionary<string, IEntryFieldInfo>> gl = convertor.EntryFields("gl");

			Assert.True(formats.Done, formats.ErrorMessage);
			// The six formats are expected in exactly this order.
			Assert.Equal(new[] { "DTS_BS_CONVERT_AFB120", "DTS_BS_CONVERT_AEB43", "DTS_BS_CONVERT_MT940", "DTS_BS_CONVERT_CAMT053", "DTS_BS_CONVERT_XRTCERG", "DTS_GL_CONVERT" },
				formats.Result.ConvertAll(f => f.Name));
			Assert.True(bs.Done, bs.ErrorMessage);
			Assert.Equal(typeof(decimal), bs.Result["Amount"].FieldType);
			Assert.True(bs.Result["Amount"].Mandatory);
			Assert.Equal(typeof(DateTime), bs.Result["OpeningBalanceDateTime"].FieldType);
			Assert.True(gl.Done, gl.ErrorMessage);
			Assert.Equal(typeof(string), gl.Result["GLJournalTransaction"].FieldType);
			// The bank-statement amount is a mandatory decimal, while the ledger kind has no
			// opening-balance field at all.
			Assert.False(gl.Result.ContainsKey("OpeningBalanceAmount"));
		}

		// Mono has no OLE DB: the usage metering fails and the service withholds the converted statement.
		[Fact]
		public void ImportOfABankStatementIsStoppedByTheUsageMetering()
		{
			FileInfo file = new FileInfo(Path.Combine(service.Root, "007_SageEbDts", "example", "statement.afb"));

			IOutcome<ISet<IBankStatementEntry>> import = new DtsConvertor().Import("DTS_BS_CONVERT_AFB120", file, (ISet<IBankStatementEntry>)new HashSet<IBankStatementEntry>());

			Assert.False(import.Done);
			// The failure comes back as error code 999, with the server's generic prefix and the
			// underlying message, and with no entries.
			Assert.Equal(999, import.ErrorCode);
			Assert.Contains("Technical error from server", import.ErrorMessage);
			Assert.Contains("OleDb is not implemented.", import.ErrorMessage);
			Assert.Null(import.Result);
		}

		[Fact]
		public void PayFileIsMadeFromTheRecordsAfterTheRegimeThenMetered()
		{
			Dictionary<string, object> result = service.Post("payfile", new JavaScriptSerializer().Serialize(new Dictionary<string, string> {
				{ "sageid", "" }, { "file", Zip("000002 TRANSFERS\nPAYMENT 1 10.00 \u00E9\nPAYMENT 2 20.00\n") }, { "cset", "ISO-8859-1" }, { "encodage", "UTF8" }, { "linkfile", "links.lin" } }));

			Dictionary<string, object> error = (Dictionary<string, object>)result["error"];
			// Error 10 with the metering message is reported, while the converted file and link
			// file are still returned.
			Assert.Equal(10, error["number"]);
			Assert.Equal("OleDb is not implemented.", error["description"]);
			// the UTF-8 mark written for "UTF8", then the converter's ISO-8859-1 byte for byte
			Assert.Equal("\u00EF\u00BB\u00BFPAYMENT 1 10.00 \u00E9\nPAYMENT 2 20.00\n", Unzip(result["file"]));
			// The link file comes back as two lines, as many as the payment records.
			Assert.Equal("1;2\n2;3\n", Unzip(result["linkfile"]));
		}

		[Fact]
		public void PayFileWithoutRegimeIsRefused()
		{
			Dictionary<string, object> result = service.Post("payfile", new JavaScriptSerializer().Serialize(new Dictionary<string, string> {
				{ "sageid", "" }, { "file", Zip("PAYMENT 1 10.00\n") }, { "cset", "" }, { "encodage", "" }, { "linkfile", "" } }));

			// Without the header line, the same error number 10 comes back and no file at all.
			Assert.Equal(10, ((Dictionary<string, object>)result["error"])["number"]);
			Assert.Null(result["file"]);
		}
	}
}
