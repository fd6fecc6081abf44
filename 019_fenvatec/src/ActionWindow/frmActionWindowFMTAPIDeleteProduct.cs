/*
 * Asks for confirmation before deleting a product with its projects and works from the format store (frmActionWindowFMTAPIDelete), then
 * removes it through its own Remove.
 */
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIDeleteProduct : frmActionWindowFMTAPIDelete
	{
		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIProduct)item).Remove();
			return true;
		}
	}
}
