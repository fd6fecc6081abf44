/*
 * Describes each licensable product. The base class supplies an empty product name and registry
 * path plus default names for the serial values, and one subclass per product overrides Product
 * and RegPath. The product name serves as the lookup key and as the display text unless Text is
 * set. Each instance carries the feature collection that the license list fills from resources.
 */
using System;

namespace MibeVio.Environment
{
	#region LicenseInfo

	public class LicenseInfo
	{
		private FeatureCollection featureCollection;
		/// <summary>
		/// Starts as an empty string, so ToString can test its length on an instance whose Text was
		/// never set.
		/// </summary>
		private string text = "";

		public LicenseInfo()
		{
			featureCollection = new FeatureCollection();
		}

		public virtual string Product
		{
			get {return "";}
		}
		
		public virtual string RegPath
		{
			get {return "";}
		}
		
		/// <summary>
		/// No product subclass overrides these two names. They are passed to RegisterLicenseKey as
		/// the registry value names for the serial numbers.
		/// </summary>
		public virtual string SerialNumValName
		{
			get {return "SerialNumber";}
		}
		
		public virtual string ShortSerialNumValName
		{
			get {return "ShortSerialNumber";}
		}

		public string Text
		{
			set
			{
				this.text = value;
			}
		}

		/// <summary>
		/// Example: with Text unset, a LicenseInfoPDS shows as "PDS"; after Text is set to a
		/// non-empty string, that string is shown instead.
		/// </summary>
		public override string ToString()
		{
			if (this.text.Length > 0)
				return this.text;
			else
				return this.Product;
		}
		
		public FeatureCollection FeatureCollection
		{
			get
			{
				return featureCollection;
			}
		}
	}
	#endregion LicenseInfo

	
	#region LicenseInfoU2
	
	public class LicenseInfoU2 : LicenseInfo
	{
		public LicenseInfoU2() : base()
		{
		}

		public override string Product
		{
			get {return "U2";}
		}
		
		public override string RegPath
		{
			get {return @"SOFTWARE\XRT\U2\CurrentVersion";}
		}
	}
	
	#endregion LicenseInfoU2

	#region LicenseInfoFORMATS
	
	public class LicenseInfoFORMATS : LicenseInfo
	{
		public LicenseInfoFORMATS() : base()
		{
		}

		public override string Product
		{
			get {return "FORMATS";}
		}
		
		public override string RegPath
		{
			get {return @"SOFTWARE\XRT\Common\apifmt";}
		}
	}
	
	#endregion LicenseInfoFORMATS

	#region LicenseInfoPDS
	
	public class LicenseInfoPDS : LicenseInfo
	{
		public LicenseInfoPDS() : base()
		{
		}
		
		public override string Product
		{
			get {return "PDS";}
		}
		
		public override string RegPath
		{
			get {return @"SOFTWARE\XRT\PDS\Setting";}
		}
	}
	
	#endregion LicensInfoPDS

	#region LicenseInfoBCP
	
	public class LicenseInfoBCP : LicenseInfo
	{
		public LicenseInfoBCP() : base()
		{
		}
		
		public override string Product
		{
			get {return "BCP";}
		}
		
		public override string RegPath
		{
			get {return @"SOFTWARE\XRT\BCP\Setting";}
		}
	}
	
	#endregion LicenseInfoBCP

	#region LicenseInfoCONVERTERS
	
	public class LicenseInfoCONVERTERS : LicenseInfo
	{
		public LicenseInfoCONVERTERS() : base()
		{
		}
		
		public override string Product
		{
			get {return "CONVERTERS";}
		}
		
		public override string RegPath
		{
			get {return @"SOFTWARE\XRT\converters\Setting";}
		}
	}
	
	#endregion LicenseInfoCONVERTERS

}
