/*
 * Adds a new product with the name and description gathered by frmActionWindowFMTAPIAdd to the format store
 * through BLEItemFMTAPIProducts.AddProduct.
 */
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIAddProduct : frmActionWindowFMTAPIAdd
	{
		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIProducts)item).AddProduct(textBoxMandatoryName.Text, textBoxDescription.Text);
			return true;
		}
	}
}
