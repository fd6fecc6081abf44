/*
 * An ordered list of column headers that places each added column to the right of the previous
 * one, and shows the columns through the owning node collection.
 */
using System.Collections;

namespace fenvatec.xcsmcControls
{
	/// <summary>
	/// Summary description for BLEItemTreeNodeColumnHeaderCollection.
	/// </summary>
	public class BLEItemTreeNodeColumnHeaderCollection : CollectionBase
	{
		private BLEItemTreeNodes nodes;
		private string name;
		/// <summary>
		/// While this is null, the columns neither load nor save their widths, so it must be set
		/// before columns are created.
		/// </summary>
		public string Name
		{
			get {return this.name;}
			set {this.name = value;}
		}
		
		/// <summary>
		/// The first column goes at FirstColumnLeft (33), and each later one at the previous Left
		/// plus Width: widths 100 and 80 give lefts 33 and 133, and the next column starts at 213.
		/// Position is the count before the add, so it equals the column's index.
		/// </summary>
		public void Add(BLEItemTreeNodeColumnHeader column)
		{
			if (this.Count == 0)
			{
				column.Left = BLEItemTreeNode.FirstColumnLeft;
			}
			else
			{
				BLEItemTreeNodeColumnHeader lastColumn = this[this.Count-1];
				column.Left = lastColumn.Left + lastColumn.Width;
			}
			column.Position = this.Count; 
			List.Add(column);
		}

		public void Show()
		{
			nodes.ShowColumnsEx();
		}
		
		public BLEItemTreeNodeColumnHeaderCollection(BLEItemTreeNodes nodes)
		{
			this.nodes = nodes;
		}

		public BLEItemTreeNodeColumnHeader this[int index]
		{
			get {return (BLEItemTreeNodeColumnHeader) List[index];}
		}
	}
}
