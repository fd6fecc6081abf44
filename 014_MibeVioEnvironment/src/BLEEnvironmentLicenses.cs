/*
 * Builds the list of installed licenses. The constructor fixes five known products and indexes
 * them by product name, ignoring case. InitializeCollection attaches feature definitions from the
 * embedded License resources to the known products. It then adds a license item for each registry
 * subkey under SOFTWARE\XRT\LicenseInfo that names a known product and has four non-empty values.
 * AddLicense registers a key through XrtProtCOM and adds the matching item.
 */
using System;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Collections;
using MibeVio.Types;
using Microsoft.Win32;
using XRTPROTLib;

namespace MibeVio.Environment
{
	#region BLEEnvironmentLicenses
	
	public class BLEEnvironmentLicenses : BLEItemCollection, IBLEItem
	{
		LicenseInfo[] availableLicenses;
		
		Hashtable mapAvailableLicenses;
		
		public static BLEItemKey GetKey()
		{
			return new BLEItemKey(typeof(BLEEnvironmentLicenses).FullName);
		}

		public static BLEEnvironmentLicenses GetInstance()
		{
			BLEEnvironment element = BLEEnvironment.GetInstance(); 
			BLEItemKey key = GetKey();
			BLEEnvironmentLicenses instance = (BLEEnvironmentLicenses) element.GetItem(key);
			if (null == instance)
			{
				instance = new BLEEnvironmentLicenses(key);
				element.Register(instance);
			}
			return instance;
		}

		private BLEEnvironmentLicenses(BLEItemKey key) : base(key)
		{
			availableLicenses = new LicenseInfo[] {
													  new LicenseInfoU2(),
													  new LicenseInfoFORMATS(),
													  new LicenseInfoPDS(),
													  new LicenseInfoBCP(),
													  new LicenseInfoCONVERTERS()
												  };	

			// Product names as registry subkeys, which Mono's registry gives in lower case.
			mapAvailableLicenses = new Hashtable(StringComparer.OrdinalIgnoreCase);
			foreach (LicenseInfo licenseInfo in availableLicenses)
			{
				mapAvailableLicenses[licenseInfo.Product] =  licenseInfo;
			}
		}

		protected override bool InitializeCollection()
		{
			try
			{
				Hashtable mapFeatures = new Hashtable();
				ResourceManager manager = new ResourceManager("MibeVio.Environment.License", GetType().Assembly);
				// The "features" resource is a list of id strings, and each id prefixes names such
				// as id + ".Product" and id + ".Register". Ids whose product is not in the map are
				// skipped. A non-numeric id or field makes Convert.ToInt32 throw, which ends the
				// method in the outer catch before the registry is read.
				foreach (String id in (ArrayList) manager.GetObject("features"))
				{
					string product = manager.GetString(id + ".Product");
					if (mapAvailableLicenses.Contains(product))
					{
						((LicenseInfo) mapAvailableLicenses[product]).FeatureCollection.Add(new Feature(
															Convert.ToInt32(id),
															manager.GetString(id + ".Text"),
															Convert.ToInt32(manager.GetString(id + ".Type")),
															Convert.ToInt32(manager.GetString(id + ".Register")),
															Convert.ToInt32(manager.GetString(id + ".Bit"))
														));
					}
				}
				using (RegistryKey keyLicenseInfo = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\LicenseInfo"))
				{
					if (null != keyLicenseInfo)
					{
						foreach (String product in keyLicenseInfo.GetSubKeyNames())
						{
							try
							{
								using (RegistryKey key = keyLicenseInfo.OpenSubKey(product))
								{
									// A missing registry value makes GetValue return null, so
									// ToString throws; the inner catch then skips only this
									// product and the loop goes on.
									string pCustomerName = key.GetValue("CustomerName").ToString();
									string pPath = key.GetValue("Path").ToString();
									string pShortSerialNumber = key.GetValue("ShortSerialNumber").ToString();
									string pSerialNumber = key.GetValue("SerialNumber").ToString();
									key.Close();
									// Example: a subkey named pds with all four values set matches
									// PDS through the case-insensitive map and gets an item, while
									// one with an empty CustomerName is left out.
									if (pCustomerName.Length > 0 && pPath.Length > 0 && pShortSerialNumber.Length > 0 && pSerialNumber.Length > 0 && mapAvailableLicenses.Contains(product))
									{
										base.AddItem(BLEEnvironmentLicense.GetInstance((LicenseInfo) mapAvailableLicenses[product]));
									}
								}
							}
							catch (System.Runtime.InteropServices.COMException)
							{
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
			return true;
		}

		public LicenseInfo[] AvailableLicenses { get {return availableLicenses;} }

		public const string ActionEnvironmentAddLicense = "EnvironmentAddLicense";
		[BLEAction(ActionEnvironmentAddLicense)]
		[UMAPIPermission(600)]
		public void AddLicense(LicenseInfo licenseInfo, string customer, string key)
		{
			// The key is registered before the item is fetched or created, so a newly built item's
			// constructor loads the license just written.
			XrtProtCOM xrtprot = new XrtProtCOM();
			xrtprot.RegisterLicenseKey(licenseInfo.Product, licenseInfo.RegPath, licenseInfo.SerialNumValName, licenseInfo.ShortSerialNumValName, key, customer);
			base.AddItem(BLEEnvironmentLicense.GetInstance(licenseInfo));
		}
	}
	
	#endregion BLEEnvironmentLicenses

}
