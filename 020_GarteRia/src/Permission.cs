namespace GarteRia
{
	/// <summary>
	/// Codes des fonctions UMAPI que le programme principal teste par LoggedUser.IsAllowedTo(int).
	/// </summary>
	public class Permission
	{
		// Même code que la vue Fentelin IBANTable (UMAPIPermission(615)).
		public const int FENTELIN_READ_IBAN_TABLE = 615;
	}
}
