/*
 * Changes the description of a family (frmActionWindowFMTAPIUpdate) through its Update, which writes it
 * to the format store.
 */
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIUpdateFamily : frmActionWindowFMTAPIUpdate
	{
		protected override void OnSelectItem(IBLEItem item)
		{
			SelectItem(item, ((BLEItemFMTAPIFamily)item).Description);
		}

		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIFamily)item).Update(textBoxMandatoryDescription.Text);
			return true;
		}
	}
}
