/*
 * Hosts the top level of the tree as a BLEItemTreeNodes with no parent node, docked to the top of
 * this always-scrolling control. It supplies the row heights and expand/collapse images that
 * levels and nodes read. It also forwards the root level's expand notifications as its own
 * BeforeExpand event, and raises CheckedChanged when a node reports a check change.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using MibeVio.Types;

namespace fenvatec.xcsmcControls
{
	/// <summary>
	/// Summary description for BLEItemTreeView.
	/// </summary>
	public class BLEItemTreeView : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		private BLEItemTreeNodes nodes;
		private System.Windows.Forms.ImageList imageList;
		private int itemHeight;
		private int itemControlHeight;
		
		public event System.EventHandler BeforeExpand;

		private BLEItemTreeNode selectedNode;

		public event CheckedChangedHandler CheckedChanged;
						
		public BLEItemTreeView()
		{
			InitializeComponent();

			this.SuspendLayout();
			// The null parent marks this level as the root, so it takes its colors and heights
			// from this control and its filter key uses this control's name.
			nodes = new BLEItemTreeNodes(this, null);
			nodes.BeforeExpand += new BeforeExpandHandler(nodes_BeforeExpand);
			nodes.Dock = DockStyle.Top;
			this.Controls.Add(nodes);
			this.ResumeLayout();
			// Root-level Add copies these values at the moment each node is added, so later
			// changes reach only nodes added afterwards.
			itemHeight = 20;
			itemControlHeight = 15;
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
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BLEItemTreeView));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(9, 9);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // BLEItemTreeView
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Name = "BLEItemTreeView";
            this.Size = new System.Drawing.Size(464, 440);

		}
		#endregion

		public BLEItemTreeNodes Nodes
		{
			get
			{
				return nodes;
			}
		}

		public int ItemHeight
		{
			get
			{
				return itemHeight;
			}
			set
			{
				itemHeight = value;
			}
		}

		public int ItemControlHeight
		{
			get
			{
				return itemControlHeight;
			}
			set
			{
				itemControlHeight = value;
			}
		}

		public IBLEItem[] CheckedItems
		{
			get
			{
				ArrayList arrayList = new ArrayList();
				arrayList.AddRange(nodes.CheckedItems);
				return (IBLEItem[])arrayList.ToArray(typeof(IBLEItem));;
			}
		}

		public Image ImageCollapse
		{
			get
			{
				// Images are taken by position in the image list: index 1 for collapse and index 0
				// for expand.
				return imageList.Images[1];
			}
		}

		public Image ImageExpand
		{
			get
			{
				return imageList.Images[0];
			}
		}

		private void nodes_BeforeExpand(BLEItemTreeNode item)
		{
			if(BeforeExpand != null)
			{
				// The expanding node is remembered only when there is a listener, and the event
				// carries no arguments.
				selectedNode = item;
				BeforeExpand(this, null);
			}
		}

		public void NodeCheckedChange(BLEItemTreeNode node)
		{
			if(CheckedChanged != null)
				CheckedChanged(node);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool AutoScroll
		{
			// Always reports auto-scrolling and forces it on, so the tree scrolls when its levels
			// grow taller than the control; the setter ignores its value.
			get
			{
				return true;
			}
			set
			{
				base.AutoScroll = true;
			}
		}
	}
}
