namespace fenvatec.WorkingWindow
{
	// Marks the classes that are working windows of their own (not forwarders to another one).
	public interface IWorkingWindow
	{
	}
}
