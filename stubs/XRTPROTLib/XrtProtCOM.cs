// Stand-in for the licence engine XRTPROTLib (XrtProtCOM): the engine can't be had, so this one refuses
// every licence. No licence loads, none registers or is deleted; each call fails with the COM error the
// callers test for a licence that can't be used. It makes no key and stores nothing.
using System.Runtime.InteropServices;

namespace XRTPROTLib
{
	public class XrtProtCOM
	{
		// The error code the callers test for a licence that can't be used.
		public const int E_LICENSE_REFUSED = unchecked((int)0x8004120B);

		private static COMException Refused(string what)
		{
			return new COMException(what + ": refused, no licence engine is installed on this machine.", E_LICENSE_REFUSED);
		}

		public void LoadLicense(string product) { throw Refused("Licence " + product); }
		public void RegisterLicenseKey(string product, string regPath, string serialValName, string shortSerialValName, string key, string customer) { throw Refused("Licence key for " + product); }
		public void DeleteLicense(string product) { throw Refused("Deleting the licence " + product); }

		// Only a loaded licence has data, and none ever loads.
		public string GetCustomerName() { throw Refused("No licence loaded"); }
		public string GetShortSerial() { throw Refused("No licence loaded"); }
		public string GetDate() { throw Refused("No licence loaded"); }
		public short GetBit(short register, short bit) { throw Refused("No licence loaded"); }
		public short GetWord(short register) { throw Refused("No licence loaded"); }
		public int DaysToExpireLeft() { throw Refused("No licence loaded"); }
	}

	public class XrtProtCOMClass : XrtProtCOM
	{
	}
}
