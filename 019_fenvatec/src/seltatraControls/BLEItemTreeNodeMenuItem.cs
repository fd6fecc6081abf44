/*
 * Pairs a business item with a resource key that names and labels its menu link; OnAction is empty
 * and virtual, so a subclass supplies the actual action.
 */
using MibeVio.Types;

namespace fenvatec.seltatraControls
{
	public class BLEItemTreeNodeMenuItem
	{
		#region Member Variables
		protected IBLEItem item;
		protected string key;
		#endregion

		#region Constructor and Destructor
		public BLEItemTreeNodeMenuItem (IBLEItem item, string key)
		{
			this.item = item;
			this.key = key;
		}
		#endregion

		#region Properties
		public string Key
		{
			get
			{
				return this.key;
			}
		}
		#endregion

		#region Standard Methods
		public virtual void OnAction ()
		{
		}
		#endregion
	}
}
