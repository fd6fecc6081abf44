// Stand-in for the user-management tool box UmsToolBox (UmsPerm): the permission codes its callers test.
namespace UmsToolBox
{
	public class UmsPerm
	{
		// create projects, edit and sub-edit formats: the code the FMT API's other edit actions carry
		public const int CrPrj_Ed_SEdt_Fmt = 612;
	}
}
