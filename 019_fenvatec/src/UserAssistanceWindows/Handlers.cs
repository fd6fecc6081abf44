namespace fenvatec.UserAssistanceWindows
{
	// Events of UserAssistanceWindow: the pane that raised them.
	public delegate void ClosedHandler(UserAssistanceWindow uaw);
	public delegate void ValidatedHandler(UserAssistanceWindow uaw);
}
