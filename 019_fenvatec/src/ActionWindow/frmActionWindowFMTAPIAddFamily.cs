/*
 * Adds a new family with the name and description gathered by frmActionWindowFMTAPIAdd to the format store
 * through BLEItemFMTAPIFamilies.AddFamily.
 */
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIAddFamily : frmActionWindowFMTAPIAdd
	{
		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIFamilies)item).AddFamily(textBoxMandatoryName.Text, textBoxDescription.Text);
			return true;
		}
	}
}
