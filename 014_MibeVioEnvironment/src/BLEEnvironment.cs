/*
 * Acts as the shared root element of the environment area: license, feature and log items look
 * themselves up and register under keys on this one instance, and it exposes the license
 * collection as a view that needs permission level 600.
 */
using System;
using System.Resources;
using MibeVio.Types;
using Util;
using Microsoft.Win32;
using XRTPROTLib;



#region BLEEnvironment

namespace MibeVio.Environment
{
	public class BLEEnvironment : BLE, IBLE
	{
					
		public const string cszBLEViewEnvironmentLicenses = "MibeVio.Environment.BLEViewEnvironmentLicenses";
		public const string cszBLEViewEnvironmentLogFenvatec = "MibeVio.Environment.BLEViewEnvironmentLogXcsmc";
		
		private static BLEEnvironment ble = null;

		public event IndicatorChangedHandler IndicatorChanged;

		/// <summary>
		/// Creates the instance on the first call; every later call returns that same object, so
		/// all items register with one element.
		/// </summary>
		public static BLEEnvironment GetInstance()
		{
			if (null == ble)
				ble = new BLEEnvironment();
			return ble;
		}

		public BLEEnvironment()
		{
		}


		[BLEView(BLEEnvironment.cszBLEViewEnvironmentLicenses)]
		[UMAPIPermission(600)]
		public BLEEnvironmentLicenses Licenses { get { return BLEEnvironmentLicenses.GetInstance(); } }


		public void Refresh()
		{
		}


		public void CheckAvailability()
		{
		}

	}

	
}

#endregion BLEEnvironment
