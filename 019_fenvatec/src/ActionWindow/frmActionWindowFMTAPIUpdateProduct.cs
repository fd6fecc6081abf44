/*
 * Changes the description of a product (frmActionWindowFMTAPIUpdate) through its Update, which writes it
 * to the format store.
 */
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIUpdateProduct : frmActionWindowFMTAPIUpdate
	{
		protected override void OnSelectItem(IBLEItem item)
		{
			SelectItem(item, ((BLEItemFMTAPIProduct)item).Description);
		}

		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIProduct)item).Update(textBoxMandatoryDescription.Text);
			return true;
		}
	}
}
