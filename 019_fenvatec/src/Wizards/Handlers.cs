namespace fenvatec.Wizards
{
	/// <summary>
	/// Called when a step is executed by the Finish button.
	/// </summary>
	public delegate void OnExecutionHandler(Step step);

	/// <summary>
	/// Called when the user leaves a step with Next; false keeps the step displayed.
	/// </summary>
	public delegate bool OnValidateHandler(Step step);

	/// <summary>
	/// Called once every step of a wizard has been executed.
	/// </summary>
	public delegate void OnWizardCompletedHandler();
}
