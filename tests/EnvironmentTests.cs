/*
 * Tests of the environment layer against the machine's registry and configuration store. The
 * licence test writes licence keys under HKLM and checks that the licence collection takes none of
 * them and that adding one fails with a COM error; a finally then deletes the keys. The
 * configuration test writes a property and reads it back through a new object, then restores the
 * store file's bytes. It then lists the user accounts of the first domain through a name filter.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using MibeVio.Environment;
using XRTLIBLib;
using Xunit;

namespace Tests
{
	/// <summary>
	/// xunit never runs tests of one collection in parallel, so no other test of the Licences
	/// collection sees these registry keys mid-test.
	/// </summary>
	[Collection("Licences")]
	public class EnvironmentTests
	{
		// Licence keys in the settings, as an installed product leaves them (test data: the engine refuses them).
		internal static void WriteLicenceKeys(params string[] products)
		{
			// Each product gets its own key under LicenseInfo with four values; CreateSubKey makes
			// the key when it is absent.
			foreach (string product in products)
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\XRT\LicenseInfo\" + product))
				{
					key.SetValue("CustomerName", "Test customer");
					key.SetValue("Path", @"C:\XRT\" + product);
					key.SetValue("ShortSerialNumber", "TEST-0001");
					key.SetValue("SerialNumber", "TEST-0001-0002-0003");
				}
		}

		internal static void DeleteLicenceKeys(params string[] products)
		{
			// DeleteSubKeyTree throws when the key does not exist, so it is only called for
			// products written before.
			foreach (string product in products)
				Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\XRT\LicenseInfo\" + product);
		}

		[Fact]
		public void LicencesAreRefusedByTheEngine()
		{
			WriteLicenceKeys("FORMATS", "U2");
			try
			{
					BLEEnvironmentLicenses licenses = BLEEnvironment.GetInstance().Licenses;
					licenses.RefreshCollection();
					// Even with the keys present, RefreshCollection leaves the collection empty.
					Assert.Empty(licenses);

					// The available licence at index 1 is used; adding it must fail with the
					// HRESULT checked below and leave no licence and no registry key at its path.
					LicenseInfo formats = licenses.AvailableLicenses[1];
					COMException refused = Assert.Throws<COMException>(() => licenses.AddLicense(formats, "Test customer", "AAAA-BBBB-CCCC"));
					Assert.Equal(unchecked((int)0x8004120B), refused.ErrorCode);
					Assert.Empty(licenses);
					Assert.Null(Registry.LocalMachine.OpenSubKey(formats.RegPath));
			}
			finally
			{
				// The finally removes the keys even when an assertion fails, so later tests start
				// without them.
				DeleteLicenceKeys("FORMATS", "U2");
			}
		}

		[Fact]
		public void ConfigurationStoreAndLocalAccounts()
		{
			// As GarteRia's UMAPIOperatingMode: the security level is written, then read back by another object.
			// The machine's store is put back as it was afterwards.
			string store = (string)Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\XRTLIB").GetValue("ConfigurationFile");
			// The store file's bytes are kept, or null when it did not exist, so that the finally
			// can restore it or delete it.
			byte[] saved = File.Exists(store) ? File.ReadAllBytes(store) : null;
			try
			{
			XlConfiguration config = new XlConfiguration();
			config.Open("UMAPI");
			config.set_Property("CountSecurityLevel", 3.ToString());
			config.Update();
			config.Close();
			// A fresh object reads the value back, showing that Update wrote it to the store.
			config = new XlConfiguration();
			config.Open("UMAPI");
			Assert.Equal(3, System.Convert.ToInt32(config.get_Property("CountSecurityLevel")));
			// Reading an unknown property raises a COM error rather than returning an empty value.
			Assert.Throws<COMException>(() => config.get_Property("NoSuchProperty"));
			config.Close();
			}
			finally
			{
				if (saved == null)
					File.Delete(store);
				else
					File.WriteAllBytes(store, saved);
			}

			// As the NT users window: the accounts of the first domain, "ro*" turned into the filter "ro.*".
			string domain = null;
			// The ?? keeps the first domain name enumerated and ignores the rest.
			foreach (XlDomain d in new XlDomainsClass())
				domain = domain ?? d.Name;
			XlUserAccounts accounts = new XlUserAccountsClass();
			accounts.Filter = "ro*".Replace("*", ".*");
			accounts.EnumUsersAccount(domain);
			List<string> names = new List<string>();
			// The names come from the collection that EnumUsersAccount filled for the chosen
			// domain.
			foreach (XlUserAccount account in accounts)
				names.Add(account.Name);
			Assert.Contains("root", names);
			Assert.DoesNotContain("daemon", names);
			Assert.All(names, n => Assert.StartsWith("ro", n));
		}
	}
}
