/*
 * Events of the tree controls and the state a node is in (initial, collapsed, expanded: the
 * classes inside BLEItemTreeNode).
 */
using System.Drawing;
using MibeVio.Types;
using fenvatec.seltatraControls;

namespace fenvatec.xcsmcControls
{
	public delegate void CheckedChangedHandler(BLEItemTreeNode node);
	public delegate void BeforeFirstExpandHandler(BLEItemTreeNode node);
	public delegate void BeforeExpandHandler(BLEItemTreeNode node);
	public delegate void SelectedNodeEventHandler(BLEItemTreeNode node, BLEItemTreeNodeProperty property);
	public delegate void ItemStateChangedHandler(BLEItemTreeNode node, IBLEItem item);
	public delegate void NodeSubItemAddedHandler(BLEItemTreeNode node, IBLEItem item);
	public delegate void RangeChangedHandler(bool forward);
	/// <summary>
	/// Unlike the other delegates, this one returns a value. If several handlers are combined,
	/// invoking it gives only the last handler's string.
	/// </summary>
	public delegate string BLEItemTreeNodePropertyFormater(string text);
	public delegate void BLEItemTreeNodePropertyClickedEventHandler(BLEItemTreeNodeProperty property);

	/// <summary>
	/// Height is the only property a caller can set. Symbol and Image are read-only, so each state
	/// object supplies its own; Toggle, Expand and Collapse are the only ways to act on the state.
	/// </summary>
	public interface BLEItemTreeNodeState
	{
		bool IsExpanded { get; }
		int Height { get; set; }
		string Symbol { get; }
		Image Image { get; }
		void Toggle();
		void Expand();
		void Collapse();
	}
}
