/*
 * Keeps a long alongside its text form in the base value.
 */
using System;

namespace MibeVio.Types
{
	public class BLEItemPropertyLong : BLEItemProperty
	{
		public BLEItemPropertyLong(long value) : base()
		{
			lValue		 = value;
			this.value	 = value.ToString();
		}
        public bool Equals(Int64 value)
        {
            return (lValue == value);
        }
        private Int64 lValue;
		#region Value
		public Int64 Value
		{
			get
			{
				return lValue;
			}
			set
			{
				// The long is stored before SetValue so handlers reading Value see the new number.
				lValue	 = value;
				SetValue(value.ToString());
			}
		}
		#endregion
	}
}
