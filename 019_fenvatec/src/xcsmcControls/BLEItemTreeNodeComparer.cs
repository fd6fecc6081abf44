/*
 * Orders tree nodes by the text of the property at the column's position, ignoring case, and swaps
 * the operands for descending order.
 */
using System.Collections;
using fenvatec.seltatraControls;

namespace fenvatec.xcsmcControls
{
	/// <summary>
	/// Summary description for BLEItemTreeNodeComparer.
	/// </summary>
	public class BLEItemTreeNodeComparer : IComparer
	{
		private BLEItemTreeNodeColumnHeader columnHeader;

		public BLEItemTreeNodeComparer(BLEItemTreeNodeColumnHeader columnHeader)
		{
			this.columnHeader = columnHeader;
		}

		int IComparer.Compare(object x, object y)
		{
			// Both arguments must be tree nodes; any other object makes the cast throw.
			BLEItemTreeNode nodeY = (BLEItemTreeNode) y;
			BLEItemTreeNode nodeX = (BLEItemTreeNode) x;
			BLEItemTreeNodeProperty propertyY = nodeY.Properties[this.columnHeader.Position];
			BLEItemTreeNodeProperty propertyX = nodeX.Properties[this.columnHeader.Position];

			// ASC is read on every call, so flipping it reverses the next sort; ascending, "apple"
			// comes before "Banana".
			if (this.columnHeader.ASC)
			{
				return new CaseInsensitiveComparer().Compare(propertyX.Text, propertyY.Text);
			}
			else
			{
				return new CaseInsensitiveComparer().Compare(propertyY.Text, propertyX.Text);
			}
		}
	}
}
