/*
 * Asks for confirmation before deleting a project with its works from the format store (frmActionWindowFMTAPIDelete), then
 * removes it through its own Remove.
 */
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIDeleteProject : frmActionWindowFMTAPIDelete
	{
		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIProject)item).Remove();
			return true;
		}
	}
}
