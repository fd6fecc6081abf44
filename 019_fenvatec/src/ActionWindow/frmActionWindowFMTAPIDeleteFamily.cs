/*
 * Asks for confirmation before deleting a family from the format store (frmActionWindowFMTAPIDelete), then
 * removes it through its own Remove.
 */
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIDeleteFamily : frmActionWindowFMTAPIDelete
	{
		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIFamily)item).Remove();
			return true;
		}
	}
}
