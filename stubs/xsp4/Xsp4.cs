// Stand-in for xsp4, Mono's ASP.NET web server: the program that Debian ships (mono-xsp4 4.2) no longer loads
// under Mono 6.8, its classes need TLS types that Mono.Security dropped. Called as xsp4 does:
//   xsp4 --address <ip> --port <port> --root <application folder>
// It serves that folder as one ASP.NET application at "/" (its web.config, .svc files, bin/) through Mono's
// own ASP.NET run-time (System.Web.Hosting), HTTP only, each request passed on by an HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace xsp4
{
	/// <summary>
	/// Serves a folder as an ASP.NET application over HTTP: an HttpListener takes each request, a
	/// thread-pool task flattens its headers and body into arrays and calls Process on the host
	/// made in the application's domain, whose worker request gathers status, headers and body
	/// until EndOfRequest sets Done.
	/// </summary>
	public class Xsp4 : MarshalByRefObject
	{
		public static int Main(string[] args)
		{
			string address = "0.0.0.0", port = "8080", root = ".";
			// Only --address, --port and --root are read and any other argument is skipped,
			// whereas xsp4 also acts on options such as --https.
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--address") address = args[++i];
				else if (args[i] == "--port") port = args[++i];
				else if (args[i] == "--root") root = args[++i];
			}
			root = Path.GetFullPath(root);
			// ASP.NET loads the host's class in the application's domain, from its bin folder
			File.Copy(typeof(Xsp4).Assembly.Location, Path.Combine(root, "bin", "xsp4.exe"), true);
			Xsp4 host = (Xsp4)ApplicationHost.CreateApplicationHost(typeof(Xsp4), "/", root);
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(string.Format("http://{0}:{1}/", address, port));
			listener.Start();
			Console.WriteLine("xsp4: {0} served at http://{1}:{2}/", root, address, port);
			// Runs until the process is killed, whereas xsp4 stops when Return is pressed unless
			// started with --nonstop.
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(state => Serve(host, context));
			}
		}

		private static void Serve(Xsp4 host, HttpListenerContext context)
		{
			try
			{
				MemoryStream body = new MemoryStream();
				context.Request.InputStream.CopyTo(body);
				List<string> headers = new List<string>();
				foreach (string name in context.Request.Headers.AllKeys)
				{
					headers.Add(name);
					headers.Add(context.Request.Headers[name]);
				}
				string[] responseHeaders;
				int status;
				byte[] output = host.Process(context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Url.Query.TrimStart('?'),
					headers.ToArray(), body.ToArray(), out status, out responseHeaders);
				context.Response.StatusCode = status;
				for (int i = 0; i + 1 < responseHeaders.Length; i += 2)
					if (string.Compare(responseHeaders[i], "Content-Length", true) != 0)
						context.Response.AddHeader(responseHeaders[i], responseHeaders[i + 1]);
				context.Response.ContentLength64 = output.Length;
				context.Response.OutputStream.Write(output, 0, output.Length);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("xsp4: {0}", e);
				context.Response.StatusCode = 500;
			}
			context.Response.Close();
		}

		// runs in the application's domain
		public byte[] Process(string verb, string path, string query, string[] headers, byte[] body, out int status, out string[] responseHeaders)
		{
			Request request = new Request(verb, path, query, headers, body);
			HttpRuntime.ProcessRequest(request);
			request.Done.WaitOne();
			status = request.Status;
			responseHeaders = request.ResponseHeaders.ToArray();
			return request.Output.ToArray();
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		private class Request : SimpleWorkerRequest
		{
			private readonly string verb, path;
			private readonly string[] headers;
			private readonly byte[] body;
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			public readonly MemoryStream Output = new MemoryStream();
			public readonly List<string> ResponseHeaders = new List<string>();
			public int Status = 200;

			public Request(string verb, string path, string query, string[] headers, byte[] body)
				: base(path.TrimStart('/'), query, TextWriter.Null)
			{
				this.verb = verb;
				this.path = path;
				this.headers = headers;
				this.body = body;
			}

			public override string GetHttpVerbName() { return verb; }
			public override string GetUriPath() { return path; }
			public override string GetRawUrl() { return path; }
			public override string GetFilePath() { int svc = path.IndexOf(".svc"); return svc < 0 ? path : path.Substring(0, svc + 4); }
			public override string GetPathInfo() { return path.Substring(GetFilePath().Length); }
			public override byte[] GetPreloadedEntityBody() { return body; }
			public override bool IsEntireEntityBodyIsPreloaded() { return true; }
			public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }
			public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }
			public override void EndOfRequest() { Done.Set(); }

			public override void SendKnownResponseHeader(int index, string value)
			{
				ResponseHeaders.Add(GetKnownResponseHeaderName(index));
				ResponseHeaders.Add(value);
			}

			public override void SendUnknownResponseHeader(string name, string value)
			{
				ResponseHeaders.Add(name);
				ResponseHeaders.Add(value);
			}

			public override string GetKnownRequestHeader(int index)
			{
				return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
			}

			public override string GetUnknownRequestHeader(string name)
			{
				for (int i = 0; i + 1 < headers.Length; i += 2)
					if (string.Compare(headers[i], name, true) == 0)
						return headers[i + 1];
				return null;
			}
		}
	}
}
