/*
 * Wraps a single string key fixed at construction.
 */
namespace MibeVio.Types
{
    public class BLEShortcut
	{
		public BLEShortcut(string key)
		{
			this.key	 = key;
		}

		private string key;

		public string Key
		{
			get { return key; }
		}
	}
}
