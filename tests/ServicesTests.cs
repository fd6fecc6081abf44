/*
 * Starts the SCPS and SCAS web services in application domains of their own and calls them over
 * HTTP as a browser page would. ServiceHosts is an xUnit class fixture, made once for
 * ServicesTests and disposed after its last test. It points the data-link Store value at its own
 * file, builds the "WG" workgroup with a role, a site and three users, picks free loopback ports
 * and rewrites each service's configuration to use them. A Runner inside each domain loads the
 * service program and calls OnStart, and Dispose calls OnStop and puts the machine's Store back.
 * The tests send requests through Post and read status, headers and JSON bodies from the reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using OtpNet;
using remoteclient;
using UMAPILib;
using Xunit;

namespace Tests
{
	// The two web services as their service programs start them (012: SCPS Rights and Home, 017: SCAS Auth),
	// each in an application domain of its own that reads the program's configuration file, here with free
	// loopback ports; users, profiles and sites of the test workgroup "WG" made through UMAPILib.
	public class ServiceHosts : IDisposable
	{
		/// <summary>
		/// Base URLs of the two services, built from the ports chosen in the constructor.
		/// </summary>
		internal readonly string Scps, Scas;
		private readonly List<AppDomain> domains = new List<AppDomain>();
		/// <summary>
		/// machineStore holds the Store value found at start, so Dispose can write it back.
		/// </summary>
		private readonly string store, machineStore;

		public ServiceHosts()
		{
			// The workgroup "WG" of a store of its own, on a database of its own, made by the model script.
			machineStore = (string)Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\XDLO").GetValue("Store");
			store = Path.Combine(Path.GetTempPath(), "xdlo-services-" + Guid.NewGuid().ToString("N") + ".xml");
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").SetValue("Store", store);
			UmapiDatabase.Workgroup("services_test", "WG", UmapiDatabase.Client);
			UMAPIProfile role = new UMAPIProfile { Code = "WEB_ROLE", Description = "web role", ProfileType = UmapiEnums.UmapiUserProfileTypeEnum.uptUser };
			UMAPISite site = new UMAPISite { Code = "WEB_SITE", Description = "web site" };
			new UMAPIProfiles { Workgroup = "WG" }.Add(role);
			new UMAPISites { Workgroup = "WG" }.Add(site);
			// WEBADMIN signs in plainly, WEBTFA must use two-factor codes, and WEBGONE exists only
			// to be deleted in ScpsRights; each is put in the role and the site.
			foreach (string[] u in new[] { new[] { "WEBADMIN", "0" }, new[] { "WEBTFA", "1" }, new[] { "WEBGONE", "0" } })
			{
				UMAPIUser user = new UMAPIUser { Code = u[0], Description = u[0].ToLower(), Lang = "09", TwoFactorAuth = u[1], m_Password = new CPassword("Secret1", true) };
				new UMAPIUsers { Workgroup = "WG" }.Add(user);
				((UMAPIUsers)role.Users).Add(user);
				((UMAPIUsers)site.Users).Add(user);
			}
			// Two ports for the two service addresses; the SCAS call below takes a third one.
			int scps = FreePort(), scas = FreePort();
			Start("Sage.SCPSServer.Service.exe", "8090", scps, null, 0);
			Start("Sage.SCPSSServer.Service.exe", "8091", scas, "8444", FreePort());
			Scps = "http://localhost:" + scps + "/SCPS/";
			Scas = "http://localhost:" + scas + "/SCAS/Auth/";
		}

		static int FreePort()
		{
			// Port 0 lets the system choose a free loopback port, which is read back and released.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		void Start(string exe, string port, int free, string port2, int free2)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory, config = Path.GetTempFileName();
			string text = File.ReadAllText(Path.Combine(dir, exe + ".config")).Replace(":" + port + "/", ":" + free + "/");
			File.WriteAllText(config, port2 == null ? text : text.Replace(":" + port2 + "/", ":" + free2 + "/"));
			// ApplicationBase is the test directory, so the service loads its assemblies from
			// there while reading the rewritten configuration.
			AppDomain domain = AppDomain.CreateDomain(exe, null, new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = config });
			domains.Add(domain);
			// Runner derives from MarshalByRefObject, so a proxy comes back and Start runs inside
			// the new domain.
			Runner runner = (Runner)domain.CreateInstanceFromAndUnwrap(typeof(Runner).Assembly.Location, typeof(Runner).FullName);
			runner.Start(Path.Combine(dir, exe), store);
		}

		public void Dispose()
		{
			foreach (AppDomain domain in domains)
				((Runner)domain.GetData("runner")).Stop();
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO"))
				key.SetValue("Store", machineStore);
		}

		// Runs a service program's ServiceBase in its domain, as the service control manager would.
		public class Runner : MarshalByRefObject
		{
			private ServiceBase service;

			public void Start(string exe, string store)
			{
				Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").SetValue("Store", store);
				// The service type is found by its name, SCSWindowsService, among the program's
				// types.
				foreach (Type type in Assembly.LoadFrom(exe).GetTypes())
					if (type.Name == "SCSWindowsService")
						service = (ServiceBase)Activator.CreateInstance(type);
				// OnStart and OnStop are protected members of ServiceBase, so they are reached by
				// reflection; the service gets an empty argument list.
				Call("OnStart", new object[] { new string[0] });
				// Stored so Dispose can find this Runner from outside the domain.
				AppDomain.CurrentDomain.SetData("runner", this);
			}

			public void Stop()
			{
				Call("OnStop", new object[0]);
			}

			void Call(string name, object[] args)
			{
				typeof(ServiceBase).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, args);
			}
		}
	}

	/// <summary>
	/// Shares its collection with LoginTests, since both change the machine's Store value and must
	/// not run at the same time.
	/// </summary>
	[Collection("XDLO store")]
	public class ServicesTests : IClassFixture<ServiceHosts>
	{
		private readonly ServiceHosts hosts;
		/// <summary>
		/// JavaScriptSerializer turns JSON objects into Dictionary&lt;string, object&gt;, arrays
		/// into ArrayList and whole numbers into int, which is why the tests cast and compare as
		/// they do.
		/// </summary>
		private static readonly JavaScriptSerializer json = new JavaScriptSerializer();

		public ServicesTests(ServiceHosts hosts)
		{
			this.hosts = hosts;
		}

		class Reply
		{
			public HttpStatusCode Status;
			public WebHeaderCollection Headers;
			public string Body;
			/// <summary>
			/// Parsed again on each access.
			/// </summary>
			public Dictionary<string, object> Json { get { return json.Deserialize<Dictionary<string, object>>(Body); } }
		}

		// A POST as a browser page sends it: JSON (never an empty body) or a form, with the session headers.
		static Reply Post(string url, string body, string[] session = null, string contentType = "application/json", string method = "POST", string origin = null)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = method;
			// Redirects are not followed, so a 302 and its Location header reach the test.
			request.AllowAutoRedirect = false;
			if (origin != null)
				request.Headers.Add("Origin", origin);
			if (session != null)
			{
				// The three session headers in order: user, workgroup and authorization token.
				request.Headers.Add("SageUser", session[0]);
				request.Headers.Add("SageWkGrp", session[1]);
				request.Headers.Add("SageAuth", session[2]);
			}
			// A null body sends no content, as a preflight OPTIONS request does.
			if (body != null)
			{
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				request.ContentType = contentType;
				using (Stream stream = request.GetRequestStream())
					stream.Write(bytes, 0, bytes.Length);
			}
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException e) when (e.Response != null)
			{
				response = (HttpWebResponse)e.Response;
			}
			using (response)
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				return new Reply { Status = response.StatusCode, Headers = response.Headers, Body = reader.ReadToEnd() };
		}

		Dictionary<string, object> Login(string user, string password)
		{
			// A standard password login on the "WG" workgroup; the reply holds the error,
			// description, two-factor flag and authorization token.
			return Post(hosts.Scas + "login", json.Serialize(new { mode = "STANDARD_AUTH", workgroup = "WG", user = user, password = password })).Json;
		}

		static Dictionary<string, object> Error(Dictionary<string, object> reply)
		{
			// Error number 0 means success.
			return (Dictionary<string, object>)reply["error"];
		}

		[Fact]
		public void ScasReadyWorkgroupsAndCors()
		{
			Reply ready = Post(hosts.Scas + "areyouready", "{}", origin: "http://web.example");
			Assert.Equal("Ok", ready.Body);
			// The Origin sent is echoed back as the allowed origin.
			Assert.Equal("http://web.example", ready.Headers["Access-Control-Allow-Origin"]);
			Assert.Contains("WG", ((ArrayList)Post(hosts.Scas + "workgroups", "{}").Json["workgroups"]).Cast<string>());

			// The browser's preflight of a [CorsEnabled] operation.
			Reply preflight = Post(hosts.Scas + "login", null, method: "OPTIONS", origin: "http://web.example");
			Assert.Equal(HttpStatusCode.OK, preflight.Status);
			Assert.Equal("http://web.example", preflight.Headers["Access-Control-Allow-Origin"]);
			Assert.Equal("POST", preflight.Headers["Access-Control-Allow-Methods"]);
		}

		[Fact]
		public void ScasLoginAndWebSession()
		{
			// The lower-case user name signs in, and the description is the lower-cased code given
			// when the user was made.
			Dictionary<string, object> login = Login("webadmin", "Secret1");
			Assert.Equal(0, Error(login)["number"]);
			Assert.Equal("webadmin", login["description"]);
			Assert.Equal("0", login["twofactorauth"]);
			string session = (string)login["authorization"];
			Assert.NotEmpty(session);

			Dictionary<string, object> wrong = Login("WEBADMIN", "Wrong1");
			Assert.Equal(3, Error(wrong)["number"]);
			Assert.Equal("The user name or the password is not valid.", Error(wrong)["description"]);
			Assert.Null(wrong["authorization"]);
			// A login with no user or password fails with the same number 3 as a wrong password.
			Assert.Equal(3, Error(Post(hosts.Scas + "login", "{\"workgroup\":\"WG\"}").Json)["number"]);

			// Each call reads its own headers: a good session, then a made-up one.
			Assert.Equal(HttpStatusCode.OK, Post(hosts.Scas + "verifywebsession", "{}", new[] { "webadmin", "WG", session }).Status);
			Reply refused = Post(hosts.Scas + "verifywebsession", "{}", new[] { "WEBADMIN", "WG", Guid.NewGuid().ToString("N") });
			Assert.Equal(HttpStatusCode.Forbidden, refused.Status);
			// The refusal carries an HResult header.
			Assert.NotNull(refused.Headers["HResult"]);
		}

		[Fact]
		public void ScasTwoFactorCode()
		{
			Dictionary<string, object> login = Login("WEBTFA", "Secret1");
			Assert.Equal("1", login["twofactorauth"]);
			string[] session = { "webtfa", "WG", (string)login["authorization"] };
			// Before its code is verified, a two-factor session is refused.
			Assert.Equal(HttpStatusCode.Forbidden, Post(hosts.Scas + "verifywebsession", "{}", session).Status);

			Dictionary<string, object> init = Post(hosts.Scas + "initsecretcode", "{}", session).Json;
			Assert.StartsWith("data:image/png;base64,", (string)init["secretqrcode"]);
			string code = new Totp(Base32Encoding.ToBytes((string)init["secretcode"])).ComputeTotp();
			// Adding 500000 modulo 1000000 always gives a different 6-digit code, so this one must
			// be rejected.
			string other = ((int.Parse(code) + 500000) % 1000000).ToString("D6");
			Assert.Equal("0", Post(hosts.Scas + "verifycode", json.Serialize(new { twoauthcode = other }), session).Json["valid"]);
			Assert.Equal("1", Post(hosts.Scas + "verifycode", json.Serialize(new { twoauthcode = code }), session).Json["valid"]);
			Assert.Equal(HttpStatusCode.OK, Post(hosts.Scas + "verifywebsession", "{}", session).Status);
			// A verified secret is not made again without reinitsecretcode.
			Assert.Equal(1, Error(Post(hosts.Scas + "initsecretcode", "{}", session).Json)["number"]);
			Assert.Equal(0, Error(Post(hosts.Scas + "reinitsecretcode", "{}", session).Json)["number"]);
		}

		[Fact]
		public void LoginAndHomePageRedirects()
		{
			Reply login = Post(hosts.Scas + "loginpage", "workgroup=WG&product=CS&strongauth", contentType: "application/x-www-form-urlencoded");
			Assert.Equal(HttpStatusCode.Found, login.Status);
			string location = login.Headers["Location"];
			Assert.StartsWith("http://localhost/SCAS/index.html#/?data=", location);
			// The data after "data=" (5 characters, hence the +5) is URL-decoded, then
			// Base64-decoded into JSON text.
			string data = Encoding.UTF8.GetString(Convert.FromBase64String(WebUtility.UrlDecode(location.Substring(location.IndexOf("data=") + 5))));
			// strongauth sent with no value, and url not sent at all, both come out as empty
			// strings.
			Assert.Equal("{\"workgroup\":\"WG\",\"product\":\"CS\",\"url\":\"\", \"strongauth\":\"\"}", data);
			// Form values come URL-encoded, an = inside them included.
			location = Post(hosts.Scas + "loginpage", "workgroup=WG&product=CS&url=http%3A%2F%2Fh%2Fp%3Fa%3Db&strongauth", contentType: "application/x-www-form-urlencoded").Headers["Location"];
			data = Encoding.UTF8.GetString(Convert.FromBase64String(WebUtility.UrlDecode(location.Substring(location.IndexOf("data=") + 5))));
			Assert.Contains("\"url\":\"http://h/p?a=b\"", data);

			// The home page answers with a redirect that copies the posted session into SageUser,
			// SageWkGrp and SageAuth headers.
			Reply home = Post(hosts.Scps + "Home/homepage", "redirectusr=WEBADMIN&redirectwkgrp=WG&redirectauth=S1", contentType: "application/x-www-form-urlencoded");
			Assert.Equal(HttpStatusCode.Found, home.Status);
			Assert.Equal("http://localhost/SCPS/index.html", home.Headers["Location"]);
			Assert.Equal("WEBADMIN", home.Headers["SageUser"]);
			Assert.Equal("WG", home.Headers["SageWkGrp"]);
			Assert.Equal("S1", home.Headers["SageAuth"]);
			// "MY%20WG" is URL-decoded to "MY WG" before it is copied into the header.
			Assert.Equal("MY WG", Post(hosts.Scps + "Home/homepage", "redirectusr=WEBADMIN&redirectwkgrp=MY%20WG&redirectauth=S1", contentType: "application/x-www-form-urlencoded").Headers["SageWkGrp"]);
		}

		[Fact]
		public void ScpsRights()
		{
			string[] session = { "WEBADMIN", "WG", (string)Login("WEBADMIN", "Secret1")["authorization"] };
			string rights = hosts.Scps + "Rights/";

			Dictionary<string, object> profiles = Post(rights + "profilelist", "{}", session).Json;
			Assert.Equal("WEB_ROLE", ((Dictionary<string, object>)((ArrayList)profiles["profiles"])[0])["name"]);
			Dictionary<string, object> sites = Post(rights + "sitelist", "{}", session).Json;
			Assert.Equal("WEB_SITE", ((Dictionary<string, object>)((ArrayList)sites["sites"])[0])["name"]);

			// Both flags ask for the profile and site lists to be returned with the users.
			Dictionary<string, object> list = Post(rights + "userlist", "{\"bGetProfileList\":true,\"bGetSiteList\":true}", session).Json;
			Assert.Equal(0, Error(list)["number"]);
			Dictionary<string, object> first = (Dictionary<string, object>)((ArrayList)list["users"])[0];
			Assert.Equal("WEBADMIN", first["name"]);
			Assert.Equal("WEB_ROLE", ((Dictionary<string, object>)((ArrayList)first["profiles"])[0])["name"]);
			Assert.Single((ArrayList)list["sites"]);

			// Create, read back, update, delete.
			string create = json.Serialize(new { update = false, user_name = "WEBNEW", user_description = "new", user_lang = "0c", user_email = "new@example.org",
				user_isdefaultpassword = false, user_password = "Secret9" });
			Assert.Equal(0, Error(Post(rights + "userupdate", create, session).Json)["number"]);
			Assert.NotNull(Login("WEBNEW", "Secret9")["authorization"]);
			// The serializer writes "update":false with no spaces, so a text replace turns the
			// create into an update and changes the email.
			Assert.Equal(0, Error(Post(rights + "userupdate", create.Replace("\"update\":false", "\"update\":true").Replace("new@", "other@"), session).Json)["number"]);
			Dictionary<string, object> info = (Dictionary<string, object>)Post(rights + "userinfos", "{\"workgroup\":\"WG\",\"username\":\"WEBNEW\"}", session).Json["user"];
			Assert.Equal("other@example.org", info["email"]);
			Assert.Equal("0c", info["lang"]);
			// Creating an existing user is refused with its error.
			Assert.NotEqual(0, Error(Post(rights + "userupdate", create, session).Json)["number"]);

			// The reply lists the users left after the delete.
			ArrayList left = (ArrayList)Post(rights + "userdelete", "{\"userstodelete\":[\"WEBNEW\",\"WEBGONE\"]}", session).Json["users"];
			Assert.DoesNotContain(left.Cast<Dictionary<string, object>>(), u => (string)u["name"] == "WEBNEW" || (string)u["name"] == "WEBGONE");
			// The WEBGONE user is gone from the workgroup too, not just from the reply.
			Assert.Null(new UMAPIUsers { Workgroup = "WG" }["WEBGONE"]);

			// A bad session is refused before any operation runs.
			Reply refused = Post(rights + "profilelist", "{}", new[] { "WEBADMIN", "WG", "made-up" });
			// A made-up token on the SCPS side gives a 500 with no profile data in the body.
			Assert.Equal(HttpStatusCode.InternalServerError, refused.Status);
			Assert.DoesNotContain("WEB_ROLE", refused.Body);
		}
	}
}
