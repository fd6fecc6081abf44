// Stand-in for the suite's user-management library UMAPILib (UMAPIAudit): audit states and their names.
namespace UMAPILib
{
	public class UMAPIAudit
	{
		public enum eAuditState { }

		public static string AuditState(eAuditState state)
		{
			return state.ToString();
		}
	}
}
