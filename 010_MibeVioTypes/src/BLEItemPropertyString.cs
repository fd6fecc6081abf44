/*
 * Text is write-only; reading goes through ToString or the string conversion.
 */
namespace MibeVio.Types
{
	public class BLEItemPropertyString : BLEItemProperty
	{
		public BLEItemPropertyString(string value) : base()
		{
			this.value = value;
		}
		
		#region Set()
		public string Text
		{
			set { SetValue(value); }
		}
		#endregion
	}
}
