/*
 * Wraps a string key that is lowercased when it is made, so equality, hashing and the string cast
 * all ignore case; the constructor throws on a null string.
 */
using System;

namespace MibeVio.Types
{
	public class BLEItemKey
	{
		public BLEItemKey(string key)
		{
			this.key	= key.ToLower();
		}
		private string key;

		public override string ToString()
		{
			return key;
		}
		public override int GetHashCode()
		{
			return key.GetHashCode();
		}
		public static int GetHashCode(BLEItemKey key)
		{
			return key.GetHashCode();
		}
		/// <summary>
		/// Cast BLEItemKey to a string
		/// </summary>
		public static implicit operator string(BLEItemKey key)
		{
			return key.key;
		}
		public static bool operator ==(BLEItemKey a, BLEItemKey b)
		{
			string aa = null;
			string bb = null;
			// A null side makes ToString throw, which is caught and leaves null: two null keys are
			// equal, while null and non-null are not.
			try
			{
				aa = a.ToString();
			}
			catch{};
			try
			{
				bb = b.ToString();
			}
			catch{};
			return aa == bb;
		}
		public static bool operator !=(BLEItemKey a, BLEItemKey b)
		{
			return !(a == b);
		}
	}
}
