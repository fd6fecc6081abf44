/*
 * Describes one column: name, font, width, left offset, sort direction and index, and holds the
 * header controls for it. When the owning collection has a name, the width is loaded from and
 * saved to user preferences under that name, so each user keeps their own column widths.
 */
using System.Drawing;
using System.Windows.Forms;

namespace fenvatec.xcsmcControls
{
	/// <summary>
	/// Summary description for BLEItemTreeNodeColumnHeader.
	/// </summary>
	public class BLEItemTreeNodeColumnHeader
	{
		private string name;
		private Font font;
		private int width;
		private int left;
		private LinkLabel linkLabel;
		private Label separator;
		/// <summary>
		/// Starts ascending; the comparer reads it on every comparison.
		/// </summary>
		private bool asc = true;
		/// <summary>
		/// The column's index in its collection, set by Add; node properties and the comparer are
		/// indexed by it.
		/// </summary>
		private int position;
		private BLEItemTreeNodeColumnHeaderCollection col;

		/// <summary>
		/// col must not be null, because its Name is read here and again in the Width setter.
		/// </summary>
		public BLEItemTreeNodeColumnHeader(BLEItemTreeNodeColumnHeaderCollection col, string name, Font font, int width)
		{
			this.name = name;
			this.font = font;
			this.width = width;
			this.col = col;
			if (this.col.Name != null)
			{
				UserPreferences pref = new UserPreferences();
				pref.Load(this.col.Name, this);
			}
		}

		public int Width
		{
			get {return width;}
			// Every assignment writes the preference again when the collection is named. Left
			// offsets of the columns after this one are not recomputed here.
			set 
			{
				width = value;
				if (col.Name != null)
				{
					UserPreferences pref = new UserPreferences();
					pref.Save(col.Name, this);
				}
			}
		}

		public string Name
		{
			get {return this.name;}
			// The shown caption follows the new name.
			set
			{
				this.name = value;
				if (linkLabel != null)
					linkLabel.Text = value;
			}
		}

		public bool ASC
		{
			get {return this.asc;}
			set {this.asc = value;}
		}

		public int Left
		{
			get {return this.left;}
			set {this.left = value;}
		}

		public Font Font
		{
			get {return this.font;}
		}

		public LinkLabel LinkLabel
		{
			get {return linkLabel;}
			set {linkLabel = value;}
		}

		public Label Separator
		{
			get {return separator;}
			set {separator = value;}
		}

		public int Position
		{
			get {return this.position;}
			set {position = value;}
		}

	}
}
