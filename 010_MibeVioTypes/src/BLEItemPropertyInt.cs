/*
 * Keeps an int alongside its text form in the base value.
 */
using System;

namespace MibeVio.Types
{
	public class BLEItemPropertyInt : BLEItemProperty
	{
		public BLEItemPropertyInt(int value) : base()
		{
			iValue		 = value;
			this.value	 = value.ToString();
		}
        public bool Equals(Int64 value)
        {
            return (iValue == value);
        }
        private int iValue;
		#region Value
		public int Value
		{
			get
			{
				return iValue;
			}
			set
			{
				// The int is stored before SetValue so handlers reading Value see the new number.
				iValue	 = value;
				SetValue(value.ToString());
			}
		}
		#endregion
	}
}
