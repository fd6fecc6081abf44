/*
 * Asks for confirmation before deleting a work with its tasks from the format store (frmActionWindowFMTAPIDelete), then
 * removes it through its own Remove.
 */
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIDeleteWork : frmActionWindowFMTAPIDelete
	{
		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIWork)item).Remove();
			return true;
		}
	}
}
