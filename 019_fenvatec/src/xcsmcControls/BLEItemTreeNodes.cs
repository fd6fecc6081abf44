/*
 * Holds the child nodes of one tree level, either directly under the tree view or under a parent
 * node, and stacks them vertically inside panelNodes, below an optional seek/paging strip and an
 * optional column header strip. Every added node is run through the FilterNode event. Nodes that
 * pass go into seekedNodes, whose order decides which of them fall on the current page, and only
 * those are shown and stacked. Filter, page, sort and resize changes all end in RefreshPage and
 * RelocateControls, which restack the visible nodes with alternating colors. AdjustHeight then
 * sums the visible panels and reports the new height to the parent node, so outer levels grow with
 * inner ones. The filter text is kept per tree path in user preferences, and checked states are
 * parked while a parent is collapsed and restored when it expands.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Resources;
using MibeVio.Types;
using MibeVio.Environment;
using GarteRia;
using fenvatec.seltatraControls;

namespace fenvatec.xcsmcControls
{
	/// <summary>
	/// Summary description for BLEItemTreeNodes.
	/// </summary>
	public class BLEItemTreeNodes : System.Windows.Forms.UserControl, ICollection
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private Container components;

		/// <summary>
		/// Every child node, in insertion order until a sort reorders it. The unique names given in
		/// Add are what the name-based lookups rely on.
		/// </summary>
		private ArrayList nodes;
		/// <summary>
		/// Subset of nodes that passed the filter, in display order; a node's index in this list
		/// decides which page it falls on.
		/// </summary>
		private ArrayList seekedNodes;
		private BLEItemTreeView treeview;
		private BLEItemTreeNode nodeParent;
		private bool propertiesNamesVisible;
		private bool seekNodesControlVisible;
		private bool pageNodesControlVisible;
		/// <summary>
		/// Checked nodes keyed by item key, filled by BeforeParentCollapse and consumed by
		/// BeforeParentExpand, which then sets it back to null.
		/// </summary>
		private Hashtable checkedItems;

		private Image imageCollapse;
		private Image imageExpand;
		
		/// <summary>
		/// Left-button state for a column separator drag, set on mouse-down and cleared on
		/// mouse-up.
		/// </summary>
		private bool isLButtonPressed;
		private Point mousePoint;

		public delegate void FilterNodeHandler(BLEItemTreeNode node, ref bool matchesFilter);
		public event FilterNodeHandler FilterNode;
		public event SelectedNodeEventHandler SelectedNode;
		public event BeforeExpandHandler BeforeExpand;

		private const string cszPropertySeparator = "separator";
		private const string cszPropertySeparatorSign = "|";
		private string cszLinkColumn = "linkColumn";

		private LoggedUser loggedUser;

		private System.Windows.Forms.Panel panelSeek;
		private System.Windows.Forms.CheckBox checkBoxIsSelected;
		public SeekControl seekNodes;
		private PageControl pageNodes;
		private BLEItemTreeNodeColumnHeaderCollection columns;

		public System.Windows.Forms.Panel panelNodes;
		private System.Windows.Forms.Panel panelColumns;

		private int panelSeekHeight;
		private int panelColumnsHeight;

		private Color nodeColorOdd = Color.White;
		private Color nodeColorEven = Color.FromArgb(244, 245, 251);
		/// <summary>
		/// Last color handed out by NodeColor; each read of that property flips it.
		/// </summary>
		private Color nodeColor;

		/// <summary>
		/// Only ever increases, so a removed node never frees its name for reuse.
		/// </summary>
		private int nodeNameCounter;

		public BLEItemTreeNodes(BLEItemTreeView treeview, BLEItemTreeNode nodeParent)
		{
			nodeColor = nodeColorOdd;
			nodes = new ArrayList();
			seekedNodes = new ArrayList();
			columns = new BLEItemTreeNodeColumnHeaderCollection(this);

			InitializeComponent();
			
			// Panel heights are recorded before being zeroed so that ShowSeekControl, AllowPaging
			// and ShowColumnsEx can restore them; the control starts with zero height until
			// something is added.
			panelSeek.Visible = false;
			panelSeekHeight = panelSeek.Height;
			panelSeek.Height = 0;
			seekNodes.Visible = false;

			pageNodes.Visible = false;

			panelColumns.Visible = false;
			panelColumnsHeight = panelColumns.Height;
			panelColumns.Height = 0;

			panelNodes.Height = 0;
			
			this.Height = 0;
			this.Top = 0;
			this.Left = 0;
			this.Height = 0;
			this.nodeParent = nodeParent;
			this.treeview = treeview;
			imageCollapse = this.treeview.ImageCollapse;
			imageExpand = this.treeview.ImageExpand;

			seekNodes.FilterChanged += new EventHandler(seekNodes_FilterChanged);
			pageNodes.PageChanged += new PageChangedHandler(pageNodes_PageChanged);
			// The level filters its own nodes through the same public event. Handlers are called
			// in subscription order with the value passed by reference, so handlers added later
			// see the result this default filter left.
			FilterNode += new FilterNodeHandler(BLEItemTreeNodes_FilterNode);
			
			isLButtonPressed = false;
			mousePoint = new Point(0);

			loggedUser = LoggedUser.GetInstance();
			loggedUser.CultureInfoChanged += new CultureInfoChangedHandler(loggedUser_CultureInfoChanged);

			// When the parent's item is a collection, removals from that collection remove the
			// matching child nodes here.
			if(this.nodeParent != null && this.nodeParent.Item is IBLEItemCollection)
				((IBLEItemCollection)this.nodeParent.Item).ItemRemoved += new ItemRemovedHandler(itemCollection_ItemRemoved);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				// Unsubscribing stops the LoggedUser instance from calling the caption refresh on
				// a disposed control.
				loggedUser.CultureInfoChanged -= new CultureInfoChangedHandler(loggedUser_CultureInfoChanged);
				if(this.nodeParent != null && this.nodeParent.Item is IBLEItemCollection)
					((IBLEItemCollection)this.nodeParent.Item).ItemRemoved -= new ItemRemovedHandler(itemCollection_ItemRemoved);
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.panelSeek = new System.Windows.Forms.Panel();
			this.pageNodes = new PageControl();
			this.seekNodes = new fenvatec.xcsmcControls.SeekControl();
			this.panelColumns = new System.Windows.Forms.Panel();
			this.panelNodes = new System.Windows.Forms.Panel();
			this.panelSeek.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelSeek
			// 
			this.panelSeek.Controls.Add(this.pageNodes);
			this.panelSeek.Controls.Add(this.seekNodes);
			this.panelSeek.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelSeek.Location = new System.Drawing.Point(0, 0);
			this.panelSeek.Name = "panelSeek";
			this.panelSeek.Size = new System.Drawing.Size(672, 24);
			this.panelSeek.TabIndex = 2;
			// 
			// pageNodes
			// 
			this.pageNodes.BackColor = System.Drawing.SystemColors.Window;
			this.pageNodes.CurrentPage = 1;
			this.pageNodes.Dock = System.Windows.Forms.DockStyle.Left;
			this.pageNodes.Location = new System.Drawing.Point(328, 0);
			this.pageNodes.Name = "pageNodes";
			this.pageNodes.NumItems = 0;
			this.pageNodes.NumItemsPerPage = 20;
			this.pageNodes.Size = new System.Drawing.Size(296, 24);
			this.pageNodes.TabIndex = 3;
			this.pageNodes.Visible = false;
			// 
			// seekNodes
			// 
			this.seekNodes.BackColor = System.Drawing.SystemColors.Window;
			this.seekNodes.Dock = System.Windows.Forms.DockStyle.Left;
			this.seekNodes.Filter = ".*";
			this.seekNodes.Location = new System.Drawing.Point(0, 0);
			this.seekNodes.Name = "seekNodes";
			this.seekNodes.Size = new System.Drawing.Size(328, 24);
			this.seekNodes.TabIndex = 2;
			this.seekNodes.Visible = false;
			// 
			// panelColumns
			// 
			this.panelColumns.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(81)), ((System.Byte)(88)), ((System.Byte)(139)));
			this.panelColumns.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelColumns.Location = new System.Drawing.Point(0, 24);
			this.panelColumns.Name = "panelColumns";
			this.panelColumns.Size = new System.Drawing.Size(672, 18);
			this.panelColumns.TabIndex = 4;
			// 
			// panelNodes
			// 
			this.panelNodes.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelNodes.Location = new System.Drawing.Point(0, 42);
			this.panelNodes.Name = "panelNodes";
			this.panelNodes.Size = new System.Drawing.Size(672, 100);
			this.panelNodes.TabIndex = 0;
			// 
			// BLEItemTreeNodes
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.panelNodes);
			this.Controls.Add(this.panelColumns);
			this.Controls.Add(this.panelSeek);
			this.Name = "BLEItemTreeNodes";
			this.Size = new System.Drawing.Size(672, 152);
			this.VisibleChanged += new System.EventHandler(this.BLEItemTreeNodes_VisibleChanged);
			this.panelSeek.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public BLEItemTreeNode this[int i]
		{
			// Indexes the full node list, not the filtered one, so hidden and off-page nodes are
			// included.
			get { return (BLEItemTreeNode)nodes[i]; }
		}

		public void ShowSeekControl()
		{
			if(seekNodesControlVisible == false)
			{
				// Restores the filter saved for this tree path before the strip is shown.
				UserPreferences userPreferences = new UserPreferences();
				seekNodes.Filter = userPreferences.Load(FilterName);

				panelSeek.Visible = true;
				panelSeek.Height = panelSeekHeight; // +
				seekNodes.Visible = true;
				// When paging is already on, the seek strip already has its height, so no new
				// height calculation is needed.
				if(pageNodesControlVisible == false)
					AdjustHeight(); // -
				seekNodesControlVisible = true;
				seekNodes.Visible = seekNodesControlVisible;
			}
		}

		public void AllowPaging()
		{
			if(pageNodesControlVisible == false)
			{
				pageNodesControlVisible = true;
				pageNodes.Visible = true;
				panelSeek.Visible = true;
				panelSeek.Height = panelSeekHeight; // +
				if(seekNodesControlVisible == false)
					AdjustHeight(); // -
			}
		}

		public void HidePageNodesControl()
		{
			pageNodesControlVisible = false;
			pageNodes.Visible = false;
			RefreshPage();
			RelocateControls();
		}

		/// <summary>
		/// Alternates on every read. After RelocateControls resets it to the odd color, the first
		/// visible node gets the even color, the second the odd color, and so on. Add keeps reading
		/// it, so appended rows continue the stripe.
		/// </summary>
		private Color NodeColor
		{
			get
			{
				nodeColor = (nodeColor == nodeColorEven) ? nodeColorOdd : nodeColorEven;
				return nodeColor;
			}
		}

		public void Add(BLEItemTreeNode node)
		{
			// Unique names are what Remove, RemoveNodeFromArray and the sibling collapse use to
			// tell nodes apart.
			node.Name = "node" + nodeNameCounter.ToString();
			nodeNameCounter ++;

			nodes.Add(node);
			// Back color and row heights are inherited from the parent node, or from the tree view
			// at the top level, and are copied only at the moment of adding.
			if(nodeParent != null)
			{
				node.BackColor = nodeParent.BackColor;
				node.ItemHeight = nodeParent.ItemHeight;
				node.ItemControlHeight = nodeParent.ItemControlHeight;
			}
			else
			{
				node.BackColor = treeview.BackColor;
				node.ItemHeight = treeview.ItemHeight;
				node.ItemControlHeight = treeview.ItemControlHeight;
			}
			node.BeforeExpand += new BeforeExpandHandler(nodeToAdd_BeforeExpand);
			node.SelectedNode += new SelectedNodeEventHandler(nodeToAdd_SelectedNode);
			node.NodesParent = this;

			// FilterTheNode has just appended a passing node to seekedNodes, so its page index is
			// the last one. For example, with 20 per page on page 1, the 21st passing node gets
			// index 20 and stays hidden.
			if(FilterTheNode(node))
			{
				node.IsVisible = IsNodeInPage(node, seekedNodes.Count - 1);

				if(node.IsVisible)
				{
					node.Show();
					// The new row is placed at the bottom of the current stack, and then the panel
					// grows by its height.
					int psm = panelNodes.Height;
					panelNodes.Height += node.Height;
					node.Top = psm;
					node.NodeColor = NodeColor;

					AdjustHeight();
				}
			}
		}

		/// <summary>
		/// Sets and returns the node's visibility from its index in seekedNodes. Example: page 3
		/// with 20 per page covers indices 40 through 59. Without paging, every index is visible.
		/// </summary>
		private bool IsNodeInPage(BLEItemTreeNode node, int indexNode)
		{	
			if(pageNodesControlVisible)
			{
				int fromPosition = (this.pageNodes.CurrentPage - 1) * this.pageNodes.NumItemsPerPage;
				int toPosition = fromPosition + this.pageNodes.NumItemsPerPage;
				node.IsVisible = ((indexNode >= fromPosition) && (indexNode < toPosition));
			}
			else
				node.IsVisible = true;
			return node.IsVisible;
		}

		/// <summary>
		/// Only filtered nodes are recomputed; nodes that failed the filter keep the false
		/// visibility that FilterTheNode gave them.
		/// </summary>
		private void RefreshPage()
		{
			for(int i = 0; i < seekedNodes.Count; i++)
			{
				BLEItemTreeNode node = ((BLEItemTreeNode)seekedNodes[i]);
				IsNodeInPage(node, i);
			}
		}

		private void pageNodes_PageChanged(int newPageIndex)
		{
			RefreshPage();
			RelocateControls();
		}

		/// <summary>
		/// Matches by Name rather than by reference, and removes only the first match.
		/// </summary>
		private bool RemoveNodeFromArray(BLEItemTreeNode nodeToRemove, ArrayList nodes)
		{
			for(int i = 0; i < nodes.Count; i ++)
				if(((BLEItemTreeNode)nodes[i]).Name == nodeToRemove.Name)
				{
					nodes.RemoveAt(i);
					return true;
				}
			return false;
		}

		public void Remove(BLEItemTreeNode nodeToRemove)
		{
			nodeToRemove.Checked = false;
			// Nothing happens unless the node is one of this level's children.
			if(RemoveNodeFromArray(nodeToRemove, nodes))
			{
				RemoveNodeFromArray(nodeToRemove, seekedNodes);
				pageNodes.NumItems = seekedNodes.Count;
				RefreshPage();
			
				nodeToRemove.Delete();

				this.SuspendLayout();
				Control.ControlCollection controls = panelNodes.Controls;
				// The matching row control is taken out of panelNodes by name before the remaining
				// rows are restacked.
				for(int i = 0; i < controls.Count; i ++)
				{
					if(((BLEItemTreeNode)panelNodes.Controls[i]).Name == nodeToRemove.Name)
					{
						controls.RemoveAt(i);
						break;
					}
				}
				this.ResumeLayout();
				RelocateControls();
				AdjustHeight();
			}
		}

		public void RemoveAll()
		{
			nodes.Clear();
			seekedNodes.Clear();
			panelNodes.Controls.Clear();
			pageNodes.NumItems = 0;
			panelNodes.Height = 0;
			AdjustHeight();
		}

		/// <summary>
		/// Restacks every visible node from the top and restarts the color stripe, unloads the
		/// hidden ones, and sets panelNodes to the summed height before AdjustHeight passes it
		/// upward.
		/// </summary>
		private void RelocateControls()
		{
			this.SuspendLayout();
			int psm = 0;
			nodeColor = nodeColorOdd;
			for(int i = 0; i < this.Count; i ++)
			{
				if(this[i].IsVisible)
				{
					this[i].NodeColor = NodeColor;
					this[i].Show();
					this[i].Top = psm;
					psm += this[i].Height;
				}
				else
				{
					this[i].Unload();
				}
			}
			panelNodes.Height = psm;
			AdjustHeight();
			this.ResumeLayout();
		}

		/// <summary>
		/// Keeps at most one sibling expanded: every other node is collapsed before listeners, such
		/// as the tree view, hear about the expansion.
		/// </summary>
		public void nodeToAdd_BeforeExpand(BLEItemTreeNode node)
		{	// Collapse all nodes except the one to expand
			this.SuspendLayout();
			for(int i = 0; i < Count; i++)
				if(this[i].Name != node.Name)
					this[i].Collapse();
			this.ResumeLayout();
			if(this.BeforeExpand != null)
				this.BeforeExpand(node);
		}

		private void BLEItemTreeNodes_VisibleChanged(object sender, EventArgs e)
		{
			// Re-applies the stored visibility flags, which decide which seek, page and node
			// controls show.
			seekNodes.Visible = seekNodesControlVisible;
			pageNodes.Visible = pageNodesControlVisible;

			for(int i = 0; i < this.Count; i ++)
				this[i].Visible = this[i].IsVisible;
		}

		/// <summary>
		/// The root level uses the tree view's name and deeper levels take their parent node's
		/// path, so each level's filter preference key follows its position in the tree.
		/// </summary>
		public string NodePath
		{
			get
			{
				string sNodePath;
				if(nodeParent == null)
					sNodePath = treeview.Name;
				else
					sNodePath = nodeParent.NodePath;
				return sNodePath;
			}
		}

		private string FilterName
		{
			get
			{
				return NodePath + ".Filter";
			}
		}

		/// <summary>
		/// Runs all FilterNode handlers starting from a passing value, records the result as the
		/// node's visibility, appends passing nodes to seekedNodes and updates the pager's item
		/// count. When re-filtering every node, callers clear seekedNodes first so that passing
		/// nodes are not appended twice.
		/// </summary>
		private bool FilterTheNode(BLEItemTreeNode node)
		{
			bool matchesFilter = true;
			if(FilterNode != null)
			{
				FilterNode(node, ref matchesFilter);
			}
			node.IsVisible = matchesFilter;
			if(matchesFilter)
				seekedNodes.Add(node);
			pageNodes.NumItems = seekedNodes.Count;
			return matchesFilter;
		}

		private void BLEItemTreeNodes_FilterNode(BLEItemTreeNode node, ref bool matchesFilter)
		{
			// An earlier handler has already rejected the node.
			if(matchesFilter == false)
				return;

			// With an empty seek box, or a node with no item or no properties, the node passes.
			if(""!= seekNodes.TextBoxSeekText && node.Item != null && node.Properties != null && node.Properties.Count > 0)
			{
				// All property texts are joined with a bar; for example, "srv1" and "up" become
				// "srv1|up".
				string sToCompare = node.Properties[0].Text;
				for(int i = 1; i < node.Properties.Count; i++)
				{
					sToCompare += "|";
					sToCompare += node.Properties[i].Text;
				}

				Regex regex;
				try
				{
					// Backslashes and bars in the filter are escaped so they match literally, and
					// each ? becomes any single character. Other regex syntax passes through, so
					// the default ".*" matches everything. Example: "srv?|up" becomes srv.{1}\|up.
					regex = new Regex(seekNodes.Filter.Replace("\\", "\\\\").Replace("|", "\\|").Replace("?", ".{1}"), RegexOptions.IgnoreCase);
				}
				catch
				{
					// A filter that is not a valid pattern leaves the node passing.
					return;
				}
				Match match = regex.Match(sToCompare);
				// The match must span the whole joined text. "srv1|up" passes the filter "srv?|up"
				// but not "srv", whose match covers only 3 of its 7 characters.
				if(false == match.Success || match.Value.Length != sToCompare.Length)
				{
					matchesFilter = false;
				}
			}
		}

		/// <summary>
		/// Saves the new filter under this level's key, re-filters every node into a freshly
		/// cleared seekedNodes, returns to page 1 and restacks.
		/// </summary>
		private void seekNodes_FilterChanged(object sender, EventArgs e)
		{
			if(null != seekNodes.Filter)
			{
				seekedNodes.Clear();
				UserPreferences userPreferences = new UserPreferences();
				userPreferences.Save(FilterName, seekNodes.Filter);
				for(int i = 0; i < this.Count; i ++)
					FilterTheNode(this[i]);
				pageNodes.CurrentPage = 1;
				RefreshPage();
				RelocateControls();
			}
		}

		/// <summary>
		/// Looks up property.&lt;name&gt; in the fenvatec.Resource resources, then the same key in
		/// lower case, then falls back to the raw name. For example, column Status tries
		/// property.Status, then property.status, then Status. Lookups use the current UI culture,
		/// which is why the culture-change handler calls this again.
		/// </summary>
		private string GetColumnCaption(BLEItemTreeNodeColumnHeader column)
		{
			ResourceManager resources = new ResourceManager("fenvatec.Resource", this.GetType().Assembly);
			string szKey = "property." + column.Name;
			string szCaption = resources.GetString(szKey);
			if(szCaption == null)
			{
				szKey = szKey.ToLower();
				szCaption = resources.GetString(szKey);
				if(szCaption == null)
					szCaption = column.Name;
			}
			return szCaption;
		}

		private void labelPropertyMouseDown(object sender, MouseEventArgs e)
		{
			if(MouseButtons.Left == e.Button)
			{
				isLButtonPressed = true;
				mousePoint = new Point(e.X, e.Y);
			}
		}

		private void labelPropertyMouseUp(object sender, MouseEventArgs e)
		{
			if((MouseButtons.Left == e.Button) && (isLButtonPressed))
			{
				isLButtonPressed = false;
				// e.X is relative to the separator label, so the drag distance is measured from
				// the press point; moves under 10 pixels in either direction are ignored.
				int delta = e.X - mousePoint.X;
				if(Math.Abs(delta) >= 10)
				{
					BLEItemTreeNodeColumnHeader columnHeader = (BLEItemTreeNodeColumnHeader)((Label)sender).Tag;
					int minWidth = 10;
					// The dragged column changes by the drag distance with a floor of 10, limited so
					// the next column keeps at least 10, and the next column changes by the opposite
					// of the applied amount. For example, a width of 100 dragged by +30 becomes 130,
					// and its right neighbour loses 30.
					int newWidth = columnHeader.Width + delta;
					if(columnHeader.Position + 1 < this.Columns.Count && newWidth > columnHeader.Width + this.Columns[columnHeader.Position + 1].Width - minWidth)
						newWidth = columnHeader.Width + this.Columns[columnHeader.Position + 1].Width - minWidth;
					if(newWidth < minWidth)
						newWidth = minWidth;
					int change = newWidth - columnHeader.Width;
					columnHeader.Width = newWidth;
					if(columnHeader.Position + 1 < this.Columns.Count)
					{
						this.Columns[columnHeader.Position + 1].Width -= change;
					}
					// Columns are laid end to end from the first header's left edge. Each link
					// label takes its column's width minus the separator width, and the separator
					// follows right after it.
					int psm = this.Columns[0].LinkLabel.Left;
					foreach(BLEItemTreeNodeColumnHeader col in this.Columns)
					{
						col.Left = psm;
						col.LinkLabel.Left = col.Left;
						col.LinkLabel.Width = col.Width - col.Separator.Width;
						col.Separator.Left = col.LinkLabel.Left + col.LinkLabel.Width;
						psm = col.Left + col.Width;
					}
					// The property controls of visible rows are aligned to the new column bounds,
					// with property i placed under column i.
					foreach(BLEItemTreeNode node in this.nodes)
					{
						if(node.IsVisible == false)
							continue;
						for(int i = 0; i < this.Columns.Count; i ++)
						{
							node.Properties[i].Control.Left = this.Columns[i].Left;
							node.Properties[i].Control.Width = this.Columns[i].Width;
						}
					}
				}
			}
		}

		private void labelPropertyMouseMove(object sender, MouseEventArgs e)
		{
		}

		public void RemoveProperty(BLEItemTreeNode node, BLEItemTreeNodeProperty propertyToRemoved)
		{
		}

		/// <summary>
		/// Clicks come from the header link labels built in ShowColumnsEx, whose Tag holds the
		/// column.
		/// </summary>
		private void linkColumn_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if(Count > 0)
			{
				BLEItemTreeNodeColumnHeader columnHeader = (BLEItemTreeNodeColumnHeader)((LinkLabel)sender).Tag;
				SortByColumn(columnHeader);
			}
		}

		/// <summary>
		/// Both lists are sorted with the same comparer so that page membership follows the sorted
		/// order. ASC is flipped after sorting, so the next sort of this column starts from the
		/// opposite value.
		/// </summary>
		public void SortByColumn(BLEItemTreeNodeColumnHeader columnHeader)
		{
			if(Count > 0)
			{
				BLEItemTreeNodeComparer nodesComparer = new BLEItemTreeNodeComparer(columnHeader);
				nodes.Sort(nodesComparer);
				seekedNodes.Sort(nodesComparer);
				columnHeader.ASC = ! columnHeader.ASC;

				RefreshPage();
				RelocateControls();
			}
		}

		private void nodeToAdd_SelectedNode(BLEItemTreeNode item, BLEItemTreeNodeProperty property)
		{
			if(SelectedNode != null)
				SelectedNode(item, property);
		}

		/// <summary>
		/// Collects checked items depth-first: each node's own item if it is checked, followed by
		/// whatever its child levels report as checked.
		/// </summary>
		public IBLEItem[] CheckedItems
		{
			get
			{
				ArrayList arrayList = new ArrayList();
				for(int i = 0; i < Count; i ++)
				{
					if(this[i].Checked)
						arrayList.Add(this[i].Item);
					arrayList.AddRange(this[i].CheckedItems);
				}
				return (IBLEItem[])arrayList.ToArray(typeof(IBLEItem));
			}
		}

		/// <summary>
		/// Parks the checked nodes by item key and unchecks them, recursing into each node, so the
		/// checks survive while the parent is collapsed.
		/// </summary>
		public void BeforeParentCollapse()
		{
			checkedItems = new Hashtable();
			for(int i = 0; i < Count; i ++)
			{
				if(this[i].Checked)
				{
					checkedItems[this[i].Item.Key] = this[i];
					this[i].Checked = false;
				}
				this[i].BeforeParentCollapse();
			}
		}

		public void BeforeParentExpand()
		{
			// Nothing is restored unless a collapse saved state. The table is dropped afterwards,
			// so a later expand with no collapse in between restores nothing.
			if(checkedItems != null)
			{
				for(int i = 0; i < Count; i ++)
				{
					if(checkedItems.Contains(this[i].Item.Key))
					{
						this[i].Checked = true;
					}
					this[i].BeforeParentExpand();
				}
				checkedItems = null;
			}
		}

		private void loggedUser_CultureInfoChanged()
		{
			// Only header link labels carry a column in Tag, so only their captions are re-read in
			// the new culture.
			foreach(Control ctr in this.panelColumns.Controls)
				if(ctr.GetType().Equals(typeof(System.Windows.Forms.LinkLabel)))
				{
					LinkLabel label = (LinkLabel)ctr;
					if(label.Tag != null)
					{
						label.Text = GetColumnCaption((BLEItemTreeNodeColumnHeader)label.Tag);
					}
				}
		}

		/// <summary>
		/// Grows this level to fit the node's right edge and never shrinks it.
		/// </summary>
		public void NodeWidthChanged(BLEItemTreeNode node)
		{
			int psm = node.Left + node.Width;
			if(psm > this.Width)
			{
				this.SuspendLayout();
				ChangeWidth(psm);
				this.ResumeLayout();
			}
		}

		public void NodeHeightChanged(BLEItemTreeNode node)
		{
			// Restacks the visible rows after one of them changes height, keeping their colors,
			// and then reports the new height upward.
			this.SuspendLayout();
			int psm = 0;
			for(int i = 0; i < this.Count; i ++)
			{
				if(this[i].IsVisible == false)
					continue;
				this[i].Top = psm;
				psm += this[i].Height;
			}
			this.panelNodes.Height = psm;
			AdjustHeight();
			this.ResumeLayout();
		}

		/// <summary>
		/// Width changes are reported to the parent node so that outer levels can widen too.
		/// </summary>
		private void ChangeWidth(int width)
		{
			this.Width = width;
			if(nodeParent != null)
				nodeParent.NodesWidthChanged(this);
		}

		private int GetPanelHeight(Panel panel)
		{
			// Hidden panels count as zero, so a height stored on a hidden panel adds no space.
			if(panel.Visible == false)
				return 0;
			return panel.Height;
		}

		/// <summary>
		/// Sums the visible strips and the node panel into this control's height and then notifies
		/// the parent node; this is how a nested level's growth reaches the outer levels.
		/// </summary>
		private void AdjustHeight()
		{
			int height = 0;
			height += GetPanelHeight(panelSeek);
			height += GetPanelHeight(panelColumns);
			height += GetPanelHeight(panelNodes);
			this.Height = height;
			if(nodeParent != null)
				nodeParent.NodesHeightChanged(this);
		}

		/// <summary>
		/// The header check box checks or unchecks only the nodes that passed the filter and are on
		/// the current page.
		/// </summary>
		private void checkBoxIsSelected_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox check = (CheckBox)sender;
			for(int i = 0; i < seekedNodes.Count; i++)
			{
				BLEItemTreeNode node = (BLEItemTreeNode)seekedNodes[i];
				if(node.IsVisible)
					node.Checked = check.Checked;
			}
		}

		#region ICollection Members

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		public int Count
		{
			get
			{
				// Counts all child nodes, including filtered and off-page ones.
				if(nodes != null)
					return nodes.Count;
				return 0;
			}
		}

		/// <summary>
		/// Writes the nodes in list order starting at index; the array needs room for Count
		/// elements from that position.
		/// </summary>
		void ICollection.CopyTo(Array myArr, int index)
		{
			foreach(BLEItemTreeNode node in this.nodes)
			{
				myArr.SetValue(node, index);
				index ++;
			}
		}

		object ICollection.SyncRoot
		{
			get { return this; }
		}
		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new BLEItemTreeNodesEnumerator(this.nodes);
		}

		#endregion

		#region BLEItemTreeNodesEnumerator

		/// <summary>
		/// Walks the live node list. The cursor starts before the first element, so Current throws
		/// until MoveNext is called, and throws again once MoveNext has reported the end.
		/// </summary>
		public class BLEItemTreeNodesEnumerator : IEnumerator
		{
			int cursor;
			System.Collections.ArrayList itemArray;
			public BLEItemTreeNodesEnumerator(System.Collections.ArrayList itemArray)
			{
				this.itemArray = itemArray;
				cursor = -1;
			}

			#region IEnumerator Members

			void IEnumerator.Reset()
			{
				cursor = -1;
			}

			bool IEnumerator.MoveNext()
			{
				// The cursor stops at Count, so further MoveNext calls after the end keep
				// returning false.
				if(cursor < itemArray.Count)
					cursor++;
				return !(cursor == itemArray.Count);
			}

			object IEnumerator.Current
			{
				get
				{
					if(cursor<0||cursor==itemArray.Count)
						throw new System.InvalidOperationException();
					return itemArray[cursor];
				}
			}
			#endregion
		}
		#endregion

		public BLEItemTreeNodeColumnHeaderCollection Columns
		{
			get
			{
				return columns;
			}
		}

		/// <summary>
		/// Builds the header strip: a select-all check box, then for each column a link label for
		/// sorting and a 10-pixel separator label for resizing, placed at the column's left.
		/// Columns must be populated before this is called. Example: one column at left 0 with
		/// width 100 gets a 90-pixel label and a separator at 90, and the control width becomes
		/// 100.
		/// </summary>
		public void ShowColumnsEx()
		{
			propertiesNamesVisible = true;

			this.SuspendLayout();
			// Shown again after a column is added or removed: the strip is built anew
			panelColumns.Controls.Clear();

			int left = 0;
			if(nodeParent != null)
				left += nodeParent.Indent;

			panelColumns.Visible = true;
			panelColumns.Height = panelColumnsHeight;
			AdjustHeight();

			left = 17;
			checkBoxIsSelected = new System.Windows.Forms.CheckBox();
			checkBoxIsSelected.Location = new System.Drawing.Point(left, 0);
			checkBoxIsSelected.Name = "checkBoxIsSelected";
			checkBoxIsSelected.Size = new System.Drawing.Size(16, 16);
			checkBoxIsSelected.TabIndex = 1;
			checkBoxIsSelected.CheckedChanged += new System.EventHandler(checkBoxIsSelected_CheckedChanged);
			checkBoxIsSelected.Visible = true;

			panelColumns.Controls.Add(checkBoxIsSelected);
			foreach(BLEItemTreeNodeColumnHeader column in this.Columns)
			{
				left = column.Left;

				column.LinkLabel = new LinkLabel();
				column.LinkLabel.Name = this.cszLinkColumn + column.Name;
				column.LinkLabel.ActiveLinkColor = Color.White;
				column.LinkLabel.LinkColor = column.LinkLabel.ActiveLinkColor;
				column.LinkLabel.VisitedLinkColor = column.LinkLabel.ActiveLinkColor;
				column.LinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
				column.LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkColumn_LinkClicked);
				column.LinkLabel.BorderStyle = BorderStyle.None;
				column.LinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

				int separatorWidth = 10;
				int labelWidth = column.Width - separatorWidth;
				column.LinkLabel.Text = GetColumnCaption(column);
				column.LinkLabel.Size = new System.Drawing.Size(labelWidth, panelColumns.Height);
				column.LinkLabel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				column.LinkLabel.Location = new System.Drawing.Point(left, 0);
				column.LinkLabel.Tag = column;
				column.LinkLabel.Visible = true;
				panelColumns.Controls.Add(column.LinkLabel);

				left += labelWidth;
				column.Separator = new Label();
				column.Separator.ForeColor = Color.White;
				column.Separator.Name = BLEItemTreeNodes.cszPropertySeparator + "." + column.Name;
				column.Separator.Cursor = System.Windows.Forms.Cursors.VSplit;
				column.Separator.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelPropertyMouseDown);
				column.Separator.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelPropertyMouseUp);
				column.Separator.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labelPropertyMouseMove);
				column.Separator.BorderStyle = BorderStyle.None;
				column.Separator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				column.Separator.Text = BLEItemTreeNodes.cszPropertySeparatorSign;
				column.Separator.Size = new System.Drawing.Size(separatorWidth, panelColumns.Height);
				column.Separator.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				column.Separator.Location = new System.Drawing.Point(left, 0);
				column.Separator.Tag = column;
				column.Separator.Visible = true;
				panelColumns.Controls.Add(column.Separator);

				left += separatorWidth;
			}

			// The right edge of the last separator becomes this level's width and is reported to
			// the parent node.
			ChangeWidth(left);

			this.ResumeLayout();
		}

		public BLEItemTreeView Treeview
		{
			get
			{
				return treeview;
			}
		}

		#region IColleccionListener Members

		/// <summary>
		/// Walks backward so that removing a node does not shift the indices still to be visited.
		/// </summary>
		private void itemCollection_ItemRemoved(IBLEItem owner, IBLEItem item)
		{
			for(int i = Count - 1; i >= 0; i --)
				if(this[i].Item.Key == item.Key)
					Remove(this[i]);
		}

		#endregion

	}
}
