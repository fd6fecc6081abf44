// Stand-in for the suite's user-management library UMAPILib (UMAPICheckKeys): reads the product keys
// installed on this machine. It is a licence check: no key is installed here, so none is returned.
namespace UMAPILib
{
	public class UMAPICheckKeys
	{
		public UMAPICheckKeys(string server)
		{
		}

		public string InstalledProductKey(string product)
		{
			return null;
		}
	}
}
