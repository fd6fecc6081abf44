namespace fenvatec.Wizards
{
	/// <summary>
	/// Information box of the wizards: the error box of WizardError with its list of messages.
	/// </summary>
	public class WizardInfo : WizardError
	{
		public static void ShowInfo(string wizard, Step step, string source, string message, string[] messages)
		{
			new WizardInfo().ShowError(wizard, step, source, message, messages);
		}
	}
}
