/*
 * Holds string constants for the UM_AUDIT table name and two column names.
 */
namespace MibeVio.UMAPI
{
	public class Schema
	{

		//UM_AUDIT table
		public const string UM_AUDIT				= "UM_AUDIT";
		
			public const string UM_AUDIT_CATEGORY		= "CATEGORY";
		
			public const string UM_AUDIT_DATETIME_COL	= "DATETIME";

		
		/// <summary>
		/// Every member is const, so instances carry no state.
		/// </summary>
		public Schema()
		{
		}//ctor

	}//class Schema
}
