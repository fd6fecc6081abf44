using System.Drawing;

namespace fenvatec
{
	// State of a frmMenu: collapsed or expanded (the classes inside frmMenu).
	public interface menuState
	{
		Image Image { get; }
		int Height { get; }
		int SlideStep { get; }
		void Toggle();
		void Collapse();
	}
}
