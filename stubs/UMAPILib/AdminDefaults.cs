// Stand-in for the suite's user-management library UMAPILib (AdminDefaults): only its name is used, by an
// alias of 019's StepCheckDatabases.
namespace UMAPILib
{
	public static class AdminDefaults
	{
		public static class UserDefaults
		{
		}
	}
}
