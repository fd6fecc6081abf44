/*
 * Holds one license feature as an item keyed by its owning license and the feature id. It pairs
 * the fixed Feature definition with a value string that the license computes and later rewrites
 * through Value.
 */
using System;
using MibeVio.Types;

namespace MibeVio.Environment
{
	#region BLEEnvironmentLicenseFeature
	
	public class BLEEnvironmentLicenseFeature : BLEItem
	{
		BLEEnvironmentLicense license;
		Feature feature;
		BLEItemPropertyString value;
		
		/// <summary>
		/// When an item already exists under the key it is returned unchanged, and the value
		/// argument is not applied to it.
		/// </summary>
		public static BLEEnvironmentLicenseFeature GetInstance(BLEEnvironmentLicense license, Feature feature, string value)
		{
			BLEEnvironment element = BLEEnvironment.GetInstance(); 
			BLEItemKey key = GetKey(license, feature.Id);
			BLEEnvironmentLicenseFeature instance = (BLEEnvironmentLicenseFeature) element.GetItem(key);
			if (null == instance)
			{
				instance = new BLEEnvironmentLicenseFeature(key, license, feature, value);
				element.Register(instance);
			}
			return instance;
		}

		private BLEEnvironmentLicenseFeature(BLEItemKey key, BLEEnvironmentLicense license, Feature feature, string value) : base(key)
		{
			this.license = license;
			this.feature = feature;
			this.value = new BLEItemPropertyString(value);
		}

		public Feature Feature { get { return feature; } }
		public string Text { get { return feature.Text; } }
		public BLEItemPropertyString Value { get { return value; } }
			
	}	
	
	#endregion BLEEnvironmentLicenseFeature

}
