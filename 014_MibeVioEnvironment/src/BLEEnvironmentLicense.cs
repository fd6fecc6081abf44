/*
 * Represents one installed product license, found or created through the shared environment by
 * product key. Construction loads the product's license into a new XrtProtCOM and copies customer
 * name, short serial and expiration date into string properties. InitializeCollection then adds
 * one feature item for each Feature attached to the LicenseInfo. Update registers a new key and
 * then rewrites the text of those same property objects in place, so holders of the properties
 * keep valid references.
 */
using System;
using System.Resources;
using MibeVio.Types;
using Util;
using Microsoft.Win32;
using XRTPROTLib;

namespace MibeVio.Environment
{
	#region BLEEnvironmentLicense
	
	public class BLEEnvironmentLicense : BLEItemCollection, IBLEItem
	{
		private BLEItemPropertyString customerName;
		private BLEItemPropertyString shortSerial;
		private BLEItemPropertyString expirationDate;

		LicenseInfo licenseInfo;

		/// <summary>
		/// An item already registered under the product's key is returned as it is; only when none
		/// exists is a new one built and registered, so repeated calls for one product yield one
		/// instance.
		/// </summary>
		public static BLEEnvironmentLicense GetInstance(LicenseInfo licenseInfo)
		{
			BLEEnvironment element = BLEEnvironment.GetInstance(); 
			BLEItemKey key = GetKey(licenseInfo.Product);
			BLEEnvironmentLicense instance = (BLEEnvironmentLicense) element.GetItem(key);
			if (null == instance)
			{
				instance = new BLEEnvironmentLicense(key, licenseInfo);
				element.Register(instance);
			}
			return instance;
		}

		private  BLEEnvironmentLicense(BLEItemKey key, LicenseInfo licenseInfo) : base(key)
		{
			XrtProtCOM xrtprot = new XrtProtCOM();
			this.licenseInfo = licenseInfo;
			// The product's license is loaded on this component before any of the getters below
			// are called on it.
			xrtprot.LoadLicense(this.licenseInfo.Product);
			customerName = new BLEItemPropertyString(xrtprot.GetCustomerName());
			shortSerial = new BLEItemPropertyString(xrtprot.GetShortSerial());
			expirationDate = new BLEItemPropertyString(xrtprot.GetDate());
		}

		public string Product { get { return licenseInfo.Product; } }
		public BLEItemPropertyString CustomerName { get { return customerName; } }
		public BLEItemPropertyString ShortSerial { get { return shortSerial; } }
		public BLEItemPropertyString ExpirationDate { get { return expirationDate; } }
			
		/// <summary>
		/// Type 0 marks a single-bit feature, shown as "true" when GetBit returns 1 and "false" for
		/// any other result. Every other type reads the whole register word and casts it to ushort,
		/// so a word of -1 is shown as 65535.
		/// </summary>
		protected string GetFeatureValue(XrtProtCOM xrtprot, Feature feature)
		{
			string value = "";
			if (feature.Type == 0)
				value = (1 == xrtprot.GetBit((short) feature.Register, (short) feature.Bit)) ? "true" : "false";
			else
				value = ((ushort) xrtprot.GetWord((short) feature.Register)).ToString();
			return value;
		}

		protected override bool InitializeCollection()
		{
			XrtProtCOM xrtprot = new XrtProtCOM();
			xrtprot.LoadLicense(licenseInfo.Product);
			foreach (Feature feature in licenseInfo.FeatureCollection)
			{
				base.AddItem(BLEEnvironmentLicenseFeature.GetInstance(this, feature, GetFeatureValue(xrtprot, feature)));
			}
			return true;
		}

		public const string ActionEnvironmentDeleteLicense = "EnvironmentDeleteLicense";
		[BLEAction(ActionEnvironmentDeleteLicense)]
		[UMAPIPermission(600)]
		public void Remove()
		{
			XrtProtCOM xrtprot = new XrtProtCOM();
			xrtprot.DeleteLicense(licenseInfo.Product);
			base.Delete();
		}

		public const string ActionEnvironmentUpdateLicense = "EnvironmentUpdateLicense";
		[BLEAction(ActionEnvironmentUpdateLicense)]
		[UMAPIPermission(600)]
		public void Update(string customer, string key)
		{
			XrtProtCOM xrtprot = new XrtProtCOM();
			xrtprot.RegisterLicenseKey(licenseInfo.Product, licenseInfo.RegPath, licenseInfo.SerialNumValName, licenseInfo.ShortSerialNumValName, key, customer);
			xrtprot.LoadLicense(licenseInfo.Product);
			customerName.Text = xrtprot.GetCustomerName();
			shortSerial.Text = xrtprot.GetShortSerial();
			expirationDate.Text = xrtprot.GetDate();
			// Existing feature items are kept, and only their Value text is recomputed from the
			// freshly loaded license.
			foreach (BLEEnvironmentLicenseFeature feature in this)
			{
				feature.Value.Text = GetFeatureValue(xrtprot, feature.Feature);
			}
		}
	}
	
	#endregion BLEEnvironmentLicense

}
