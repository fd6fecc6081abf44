/*
 * A UserControl that draws one row of the tree for a single item and passes the item's
 * state-changed, deleted and sub-item-added events on as node events. Its child panels, check box,
 * expand glyph and one control per column are built only when Show runs and are thrown away again
 * in Unload, so NodesParent must be set before Show. Expansion is handled by three nested state
 * objects (initial, collapsed, expanded), and the private CurrentState setter switches between
 * them, updating the glyph and the height. The node keeps two heights: minHeight for its own row
 * and maxHeight for the row plus its children. Collapsed states show minHeight, while the expanded
 * state shows maxHeight and reports each change to the parent collection. The first expand raises
 * BeforeFirstExpand under a wait cursor, so child rows can be loaded on demand.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MibeVio.Types;
using fenvatec.seltatraControls;

namespace fenvatec.xcsmcControls
{
	/// <summary>
	/// Summary description for BLEItemTreeNode.
	/// </summary>
	/// 
	// Represents the Item on the list observed by the user
	public class BLEItemTreeNode : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Read by Show and Unload, so HidePlusMinus only has an effect if it is called before the
		/// node is shown.
		/// </summary>
		private bool isPlusMinusVisible = true;
		private System.Drawing.Color linkColor = Color.Black;

		/// <summary>
		/// X offset of the check box inside the properties strip; column controls start at
		/// FirstColumnLeft, which the column collection uses as the first column's Left.
		/// </summary>
		public const int CheckBoxLeft = 17;
		public const int FirstColumnLeft = 33;
		private System.Windows.Forms.LinkLabel linkMinMax;
		private System.Windows.Forms.CheckBox checkBoxIsSelected;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private IBLEItem item;
		public int itemControlHeight = 0;
		private BLEItemTreeNodeProperties properties;
		/// <summary>
		/// Created lazily by the Nodes getter and set to null in Unload, which drops the child
		/// subtree with it.
		/// </summary>
		private BLEItemTreeNodes nodesChild = null;
		private BLEItemTreeView treeview;
		/// <summary>
		/// The collection holding this node; TextColor, NodePath, Show and the state transitions
		/// all read it.
		/// </summary>
		private BLEItemTreeNodes nodesParent;
		/// <summary>
		/// Height including the children, shown while expanded; minHeight is the row alone, shown
		/// while collapsed.
		/// </summary>
		private int maxHeight;
		private int minHeight;
		private bool isVisible;
		private BLEItemTreeNodeProperty selectedProperty;
		/// <summary>
		/// Stops Show from building controls twice and stops Unload from tearing down controls that
		/// do not exist.
		/// </summary>
		private bool isLoaded = false;
		private Panel panelProperties;
		private Panel panelLeftMargin;
		private Panel panelNodes;
		private BLEItemTreeNodeState currentState;
		private BLEItemTreeNodeCollapsed stateCollapsed;
		private BLEItemTreeNodeExpanded stateExpanded;
		public event BeforeFirstExpandHandler BeforeFirstExpand;
		public event BeforeExpandHandler BeforeExpand;
		public event SelectedNodeEventHandler SelectedNode;
		public event ItemStateChangedHandler ItemStateChanged;
		public event NodeSubItemAddedHandler SubItemAdded;
		/// <summary>
		/// Kept until Show copies it to BackColor; once the properties strip exists, NodeColor
		/// colors the strip directly instead.
		/// </summary>
		private Color nodeColor;

		// Constructor
		public BLEItemTreeNode(IBLEItem item)
		{
			this.item = item;
			if (this.item is IBLEItemCollection)
			{
				((IBLEItemCollection) this.item).ItemAdded += new ItemAddedHandler(itemCollection_ItemAdded);
			}
			this.item.StateChanged += new StateChangedHandler(Item_StateChanged);
			this.item.Deleted += new DeletedHandler(Item_Deleted);

			properties = new BLEItemTreeNodeProperties(this);
			stateCollapsed = new BLEItemTreeNodeCollapsed(this);
			stateExpanded = new BLEItemTreeNodeExpanded(this);
			currentState = new BLEItemTreeNodeInitialState(this);
		}

		/// <summary>
		/// Recolors every LinkLabel column control. Any exception, such as a missing parent or
		/// properties, is swallowed, and Show applies linkColor again when the controls are built.
		/// </summary>
		public Color TextColor
		{
			get {return this.linkColor;}
			set 
			{
				linkColor = value;
				try
				{
					for (int i=0; i< nodesParent.Columns.Count; ++i)
					{
						Control control = this.properties[i].Control;
						// This is an exact type match, so subclasses of LinkLabel keep their own
						// color.
						if (control.GetType().Equals(typeof(LinkLabel)))
						{
							((LinkLabel)control).LinkColor = this.linkColor;
							((LinkLabel)control).VisitedLinkColor = this.linkColor;
						}
					}
				}
				catch {}
			}
		}

		public BLEItemTreeNodeProperty SelectedProperty
		{
			get { return selectedProperty; }
		}
	
		/// <summary>
		/// Records the clicked property so SelectedProperty can return it later, then raises
		/// SelectedNode with this node.
		/// </summary>
		private void properties_NodePropertyClicked(BLEItemTreeNodeProperty property)
		{
			selectedProperty = property;
			if (SelectedNode != null)
			{
				SelectedNode(this, property);
			}
		}

		/// <summary>
		/// Passes a child's selection upward unchanged, so listeners at the top receive the node
		/// that was actually clicked, not this ancestor.
		/// </summary>
		private void Nodes_SelectedNode(BLEItemTreeNode node, BLEItemTreeNodeProperty property)
		{
			if (SelectedNode != null)
			{
				SelectedNode(node, property);
			}
		}

		public void HidePlusMinus()
		{
			isPlusMinusVisible = false;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.linkMinMax = new System.Windows.Forms.LinkLabel();
			this.checkBoxIsSelected = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// linkMinMax
			// 
			this.linkMinMax.ActiveLinkColor = System.Drawing.Color.Black;
			this.linkMinMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.linkMinMax.DisabledLinkColor = System.Drawing.Color.Black;
			this.linkMinMax.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkMinMax.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.linkMinMax.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkMinMax.LinkColor = System.Drawing.Color.Black;
			this.linkMinMax.Location = new System.Drawing.Point(0, 1);
			this.linkMinMax.Name = "linkMinMax";
			this.linkMinMax.Size = new System.Drawing.Size(12, 12);
			this.linkMinMax.TabIndex = 0;
			this.linkMinMax.TabStop = true;
			this.linkMinMax.Text = "+";
			this.linkMinMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.linkMinMax.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkMinMax.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMinMax_LinkClicked);
			// 
			// checkBoxIsSelected
			// 
			this.checkBoxIsSelected.Location = new System.Drawing.Point(24, 8);
			this.checkBoxIsSelected.Name = "checkBoxIsSelected";
			this.checkBoxIsSelected.Size = new System.Drawing.Size(16, 16);
			this.checkBoxIsSelected.TabIndex = 1;
			this.checkBoxIsSelected.CheckedChanged += new System.EventHandler(this.checkBoxIsSelected_CheckedChanged);
			// 
			// BLEItemTreeNode
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.checkBoxIsSelected);
			this.Controls.Add(this.linkMinMax);
			this.Name = "BLEItemTreeNode";
			this.Size = new System.Drawing.Size(376, 40);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Forwards every check change to the tree view; treeview is cached when NodesParent is
		/// assigned.
		/// </summary>
		private void checkBoxIsSelected_CheckedChanged(object sender, System.EventArgs e)
		{
			treeview.NodeCheckedChange(this);
		}

		private void linkMinMax_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Only the current state decides what a click means: collapsed expands, expanded
			// collapses, and initial ignores it.
			currentState.Toggle();
		}

		private void linkMinMax_Clicked(object sender, EventArgs e)
		{
			currentState.Toggle();
		}

		/// <summary>
		/// The check box exists only while the node is loaded (Show creates it, Unload disposes it
		/// and sets it to null), so an unloaded node reads false and ignores writes.
		/// </summary>
		public bool Checked
		{
			get 
			{
				if (checkBoxIsSelected != null)
				{
					return checkBoxIsSelected.Checked;
				}
				else
				{
					return false;
				}
			}
			set 
			{
				if (checkBoxIsSelected != null)
				{
					checkBoxIsSelected.Checked = value;
				}
			}
		}

		public IBLEItem Item
		{
			get { return item; }
		}

		private void Item_Deleted(IBLEItem item)
		{
			if (nodesParent != null)
			{
				// Removes this node from its parent collection as soon as the item reports that it
				// was deleted.
				nodesParent.Remove(this);
			}
		}

		/// <summary>
		/// Virtual so that subclasses can detach the extra handlers they subscribed, after calling
		/// this base cleanup.
		/// </summary>
		public virtual void Delete()
		{
			this.Controls.Clear();
			if (item != null)
			{
				item.StateChanged -= new StateChangedHandler(Item_StateChanged);
				item.Deleted -= new DeletedHandler(Item_Deleted);
				if (item is IBLEItemCollection)
				{
					((IBLEItemCollection) item).ItemAdded -= new ItemAddedHandler(itemCollection_ItemAdded);
				}
			}
		}

		private void Item_StateChanged(IBLEItem item)
		{
			if (ItemStateChanged != null)
			{
				ItemStateChanged(this, item);
			}
		}

		private void itemCollection_ItemAdded(IBLEItem owner, IBLEItem item)
		{
			if (SubItemAdded != null)
			{
				SubItemAdded(this, item);
			}
		}

		public BLEItemTreeNodeProperties Properties
		{
			get { return properties; }
		}

		public int ItemHeight
		{
			get { return minHeight; }
			// Setting both heights means a freshly sized node is the same height collapsed and
			// expanded until its children report their size.
			set 
			{
				minHeight = value;
				maxHeight = value;
			}
		}

		public int ItemControlHeight
		{
			get { return itemControlHeight;}
			set {itemControlHeight = value;}
		}

		public void IncreaseHeight(int height)
		{
			// The target is maxHeight plus the given amount. Collapsed or initial states only
			// store it: with min 20 and max 20, IncreaseHeight(40) stores 60 but the node still
			// shows 20 until it is expanded.
			currentState.Height = maxHeight + height;
		}

		public int NodeNextControlTop
		{
			get { return maxHeight; }
		}

		public int NextPropertyLeft
		{
			get {return this.Width;}
		}

		public BLEItemTreeNodes Nodes
		{
			// panelNodes exists only after Show, so reading Nodes for the first time on an
			// unloaded node has nowhere to dock the child collection.
			get 
			{
				if (nodesChild == null)
				{
					nodesChild = new BLEItemTreeNodes(treeview, this);
					// Subscribed once when the collection is created, so child selections bubble
					// up through this node.
					nodesChild.SelectedNode += new SelectedNodeEventHandler(Nodes_SelectedNode);
					
					SuspendLayout();
					nodesChild.Dock = DockStyle.Top;
					panelNodes.Controls.Add(nodesChild);
					ResumeLayout();
				}
				return nodesChild; 
			}
		}

		private void Nodes_BeforeFirstExpand(BLEItemTreeNode node)
		{
			NotifyBeforeFirstExpand(node);
		}

		public int Indent
		{
			// A fixed 20-pixel indent, used as the width of the left margin panel under the row.
			get { return 20; }
		}

		public bool IsVisible
		{
			get { return isVisible; }
			set { isVisible = value; }
		}

		public bool IsExpanded
		{
			get { return currentState.IsExpanded; }
			// The state objects ignore repeated requests, so setting true on an expanded node
			// changes nothing.
			set
			{
				if (value)
				{
					Expand();
				}
				else
				{
					Collapse();
				}
			}
		}

		public void Expand()
		{
			currentState.Expand();
		}

		public void Collapse()
		{
			currentState.Collapse();
		}

		/// <summary>
		/// Collects checked items only from the child collection, not this node's own check box.
		/// The result is an empty array when no children were ever created.
		/// </summary>
		public IBLEItem[] CheckedItems
		{
			get 
			{ 
				ArrayList list = new ArrayList();
				if (nodesChild != null)
				{
					list.AddRange(nodesChild.CheckedItems);
				}
				return (IBLEItem[]) list.ToArray(typeof(IBLEItem));
			}
		}

		public void BeforeParentCollapse()
		{
			if (nodesChild != null)
			{
				nodesChild.BeforeParentCollapse();
			}
		}

		public void BeforeParentExpand()
		{
			if (nodesChild != null)
			{
				nodesChild.BeforeParentExpand();
			}
		}

		public string NodePath
		{
			// Builds the path from the parent's path plus the item name, so a parent path "Root"
			// and an item "Users" give "Root.Users".
			get { return nodesParent.NodePath + "." + (string) Item.Name; }
		}

		/// <summary>
		/// The width only ever grows. When the children become wider than this node, it widens and
		/// tells its parent, so the change travels up to the root.
		/// </summary>
		public void NodesWidthChanged(BLEItemTreeNodes nodes)
		{
			if (nodes.Width > this.Width)
			{
				this.Width = nodes.Width;
				nodesParent.NodeWidthChanged(this);
			}
		}

		public void NodesHeightChanged(BLEItemTreeNodes nodes)
		{
			// For example, a row of 20 with children totalling 60 gives 80. Expanded, this is
			// applied at once and passed to the parent; collapsed, it is only stored for the next
			// expand.
			int height = minHeight + nodes.Height;
			currentState.Height = height;
		}

		private void NotifyBeforeFirstExpand(BLEItemTreeNode node)
		{
			// A wait cursor covers the handler, which may load the children; afterwards it is set
			// to Arrow rather than back to the previous cursor.
			this.Cursor = Cursors.WaitCursor;
			if (BeforeFirstExpand != null)
			{
				BeforeFirstExpand(node);
			}
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Prefers the state's image over its text symbol, then applies the state's height, so a
		/// collapsed node shrinks to minHeight and an expanded one grows to maxHeight.
		/// </summary>
		private BLEItemTreeNodeState CurrentState
		{
			set 
			{
				currentState = value;
				if (linkMinMax != null)
				{
					if (currentState.Image != null)
					{
						linkMinMax.Image = currentState.Image;
					}
					else
					{
						linkMinMax.Text = currentState.Symbol;
					}
				}
				this.Height = currentState.Height;
			}
		}

		// if the Node is not loaded, it create a new node and all its children controls
		// if the Node is loaded, it is only made visible
		public void Show()
		{
			if (! isLoaded)
			{
				isLoaded = true;
				if (nodesParent != null)
				{
					// WinForms docks the last-added control first, so panelProperties takes the
					// full-width top strip, panelLeftMargin the left edge below it, and panelNodes
					// fills what is left.
					panelNodes = new Panel();
					panelNodes.Name = "panelNodes";
					panelNodes.Location = new Point(0, 0);
					panelNodes.Dock = DockStyle.Fill;

					panelLeftMargin = new Panel();
					panelLeftMargin.Name = "panelLeftMargin";
					panelLeftMargin.Location = new Point(0, 0);					
					panelLeftMargin.Width = Indent;
					panelLeftMargin.Dock = DockStyle.Left;

					// Paired with ResumeLayout at the end, so the parent lays out once after all
					// these additions.
					nodesParent.SuspendLayout();

					panelProperties = new Panel();
					panelProperties.Name = "panelProperties";
					panelProperties.Location = new Point(0, 0);

					panelProperties.Dock = DockStyle.Top;
					panelProperties.Height = ItemHeight;
					
					Controls.Add(panelNodes);
					Controls.Add(panelLeftMargin);
					Controls.Add(panelProperties);	
					this.Parent = nodesParent;

					this.BackColor = nodeColor;
					this.Top = 0;
					this.Left = 0;
					// Starts as wide as the parent's node panel and is anchored so that it
					// stretches with it.
					this.Width = nodesParent.panelNodes.Width;
					this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

					if (isPlusMinusVisible)
					{
						// linkMinMax creation
						linkMinMax = new LinkLabel();
						linkMinMax.Cursor = Cursors.Hand;
						linkMinMax.ActiveLinkColor = System.Drawing.Color.Black;
						linkMinMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
						linkMinMax.DisabledLinkColor = System.Drawing.Color.Black;
						linkMinMax.Font = new System.Drawing.Font("Times New Roman", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
						linkMinMax.ForeColor = System.Drawing.SystemColors.ControlLightLight;
						linkMinMax.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
						linkMinMax.ImageAlign = ContentAlignment.MiddleCenter;
						linkMinMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
						linkMinMax.LinkColor = System.Drawing.Color.LightGray;
						linkMinMax.BorderStyle = BorderStyle.None;
						linkMinMax.Location = new System.Drawing.Point(0, 1);					
						linkMinMax.Name = "linkMinMax";
						linkMinMax.Size = new System.Drawing.Size(12, 12);
						linkMinMax.TabIndex = 0;
						linkMinMax.TabStop = true;
						// This placeholder text is replaced at once by the CurrentState assignment
						// below with the state's image or symbol.
						linkMinMax.Text = ".";
						linkMinMax.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
						linkMinMax.VisitedLinkColor = linkColor;
						linkMinMax.Click += new EventHandler(linkMinMax_Clicked);
					}

					checkBoxIsSelected = new CheckBox();
					checkBoxIsSelected.Location = new System.Drawing.Point(CheckBoxLeft, 0);
					checkBoxIsSelected.Name = "checkBoxIsSelected";
					checkBoxIsSelected.Size = new System.Drawing.Size(16, 16);
					checkBoxIsSelected.TabIndex = 1;
					checkBoxIsSelected.CheckedChanged += new System.EventHandler(checkBoxIsSelected_CheckedChanged);

					panelProperties.Controls.Add(checkBoxIsSelected);	
					if (linkMinMax != null)
					{
						panelProperties.Controls.Add(linkMinMax);
					}

					// One control per column, placed at the column's Left and Width. Properties
					// are indexed by column position, the same index the comparer uses. The height
					// is ItemHeight-1, so each row stays a pixel short of ItemHeight.
					for (int i=0; i< nodesParent.Columns.Count; ++i)
					{
						ShowProperty(i);
					}

					nodesParent.panelNodes.Controls.Add(this);
					// Moves the node out of the initial state; this also sets the glyph and
					// shrinks the node to minHeight.
					CurrentState = stateCollapsed;
					nodesParent.ResumeLayout();
				}
			}
			// Runs even when the node is already loaded, so showing a hidden node only makes it
			// visible again.
			Visible = true;
		}

		private void ShowProperty(int i)
		{
			Control control = this.properties[i].Control;
			if (control.GetType().Equals(typeof(LinkLabel)))
			{
				((LinkLabel)control).LinkColor = this.linkColor;
				((LinkLabel)control).VisitedLinkColor = this.linkColor;
			}
			control.Name = this.Name + nodesParent.Columns[i].Name;
			control.Height = ItemHeight-1;
			control.Top = 0;
			control.Left = nodesParent.Columns[i].Left;
			control.Width = nodesParent.Columns[i].Width;
			control.Font = nodesParent.Columns[i].Font;
			panelProperties.Controls.Add(control);
		}

		// A cell added or removed once the node is shown: each cell is placed again under its column
		public void ShowProperties()
		{
			if (panelProperties != null)
			{
				for (int i=0; i< properties.Count; ++i)
				{
					ShowProperty(i);
				}
			}
		}

		/// <summary>
		/// Sets Visible on every descendant, one level of control tree at a time.
		/// </summary>
		private void ShowControls(Control.ControlCollection controls)
		{
			if (controls != null)
			{
				foreach (Control control in controls)
				{
					control.Visible = true;
					ShowControls(control.Controls);
				}
			}
		}

		// minimize resources used by the current node and all of its children
		// destroy the created controls and method event objects
		public void Unload()
		{
			Visible = false;
			if (isLoaded)
			{
				isLoaded = false;
				if (nodesParent != null)
				{
					nodesParent.SuspendLayout();
					nodesParent.panelNodes.Controls.Remove(this);

					panelProperties.Controls.Clear();
				
					checkBoxIsSelected.Dispose();
					checkBoxIsSelected = null;
					if (isPlusMinusVisible)
					{
						linkMinMax.Font.Dispose();
						linkMinMax.Dispose();
						linkMinMax = null;
					}
					Controls.Clear();
					panelProperties.Dispose();
					panelLeftMargin.Dispose();
					panelNodes.Dispose();

					panelProperties = null;
					panelLeftMargin = null;
					panelNodes = null;

					// The child collection is dropped, so a later Nodes read after a new Show
					// creates an empty one.
					nodesChild = null;

					// Reloaded nodes raise BeforeFirstExpand again on their next expand, which
					// lets them reload their children.
					stateCollapsed.Reset();
					nodesParent.ResumeLayout();
				}
			}
		}

		/// <summary>
		/// Before Show, the color is stored for the node's BackColor; after Show, it colors only
		/// the properties strip.
		/// </summary>
		public Color NodeColor
		{
			set 
			{
				if (panelProperties != null)
				{
					panelProperties.BackColor = value;
				}
				else
				{
					nodeColor = value;
				}
			}
		}

		public BLEItemTreeNodes NodesParent
		{
			get { return nodesParent; }
			set 
			{ 
				// Value must not be null, because the tree view is read from it right away and
				// used by the check box and the state images.
				nodesParent = value; 
				treeview = nodesParent.Treeview;
			}
		}
	
		/// <summary>
		/// Used between construction and the first Show. Toggle, Expand and Collapse are ignored,
		/// and height changes are stored in maxHeight while the node stays at minHeight.
		/// </summary>
		public class BLEItemTreeNodeInitialState : BLEItemTreeNodeState
		{
			private BLEItemTreeNode node;
			
			public BLEItemTreeNodeInitialState(BLEItemTreeNode node)
			{
				this.node = node;
			}
		
			public bool IsExpanded
			{
				get { return false; }
			}

			public int Height
			{
				get 
				{
					return node.minHeight; 
				}
				set
				{
					node.maxHeight = value;
					node.Height = node.minHeight;
				}
			}

			public void Toggle()
			{
			}

			public string Symbol
			{
				get { return "+"; }
			}

			public System.Drawing.Image Image
			{
				get { return node.treeview.ImageExpand; }
			}

			public void Expand()
			{
			}

			public void Collapse()
			{
			}

		}

		public class BLEItemTreeNodeCollapsed : BLEItemTreeNodeState
		{
			private BLEItemTreeNode node;
			/// <summary>
			/// Cleared after the first expand and set again by Reset when the node is unloaded.
			/// </summary>
			private bool isFirstExpand = true;
			
			public BLEItemTreeNodeCollapsed(BLEItemTreeNode node)
			{
				this.node = node;
			}
		
			public bool IsExpanded
			{
				get { return false; }
			}

			public int Height
			{
				get 
				{
					return node.minHeight; 
				}
				set
				{
					node.maxHeight = value;
					node.Height = node.minHeight;
				}
			}

			public void Toggle()
			{
				Expand();
			}

			public string Symbol
			{
				get { return "+"; }
			}

			public System.Drawing.Image Image
			{
				get { return node.treeview.ImageExpand; }
			}

			public void Expand()
			{
				// The order matters: the first-expand notification loads children while the node
				// is still collapsed, so their height reports land in maxHeight and the switch to
				// expanded shows the final height at once.
				node.SuspendLayout();
				if (isFirstExpand)
				{
					node.NotifyBeforeFirstExpand(node);
					isFirstExpand = false;
				}
				if (node.BeforeExpand != null)
				{
					node.BeforeExpand(node);
				}
				if (node.nodesChild != null)
				{
					node.nodesChild.BeforeParentExpand();
				}
				node.CurrentState = node.stateExpanded;
				// Tells the parent collection that this node grew, so the rows below and the
				// ancestors resize.
				node.nodesParent.NodeHeightChanged(node);
				node.ResumeLayout();
			}

			public void Collapse()
			{
			}
			
			public void Reset()
			{
				isFirstExpand = true;
			}
		}

		/// <summary>
		/// The only state whose Height setter changes the visible height, and each change is passed
		/// to the parent collection.
		/// </summary>
		public class BLEItemTreeNodeExpanded : BLEItemTreeNodeState
		{
			private BLEItemTreeNode node;

			public BLEItemTreeNodeExpanded(BLEItemTreeNode node)
			{
				this.node = node;
			}
		
			public bool IsExpanded
			{
				get { return true; }
			}

			public void Toggle()
			{
				Collapse();
			}

			public void Expand()
			{
			}

			public int Height
			{
				get
				{
					return node.maxHeight;
				}
				set
				{
					node.maxHeight = value;
					node.Height = node.maxHeight;
					node.nodesParent.NodeHeightChanged(node);
				}
			}

			public string Symbol
			{
				get { return "-"; }
			}
			public System.Drawing.Image Image
			{
				get { return node.treeview.ImageCollapse; }
			}
			public void Collapse()
			{
				// Children are told before the state switch, which shrinks the node to minHeight,
				// and the parent is told after it, so the rows below move up.
				node.SuspendLayout();
				if (node.nodesChild != null)
				{
					node.nodesChild.BeforeParentCollapse();
				}
				node.CurrentState = node.stateCollapsed;
				node.nodesParent.NodeHeightChanged(node);
				node.ResumeLayout();
			}
		}
	}
}
