namespace fenvatec.Controls
{
	/// <summary>
	/// A field whose value can be checked before an action runs: the action windows and the wizard
	/// steps call Check on each visible and enabled one, and a false result keeps them open.
	/// </summary>
	public interface IMandatoryControl
	{
		/// <summary>
		/// Shows the control's own error mark and message when its value is not acceptable.
		/// </summary>
		/// <returns>'true' si la saisie est correcte</returns>
		bool Check();
	}
}
