/*
 * A drop-down whose list is a tree: the box shows the text of the selected node, and the button
 * opens the tree under it; choosing a node selects it and closes the tree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace fenvatec.Controls
{
	public class ComboBoxTreeView : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Button buttonDropDown;
		private System.Windows.Forms.TreeView treeView;
		/// <summary>
		/// The drop-down hosts the tree through a ToolStripControlHost, so the open tree floats
		/// below the control instead of being held inside the control's own 150 by 21 bounds.
		/// </summary>
		private System.Windows.Forms.ToolStripDropDown dropDown;

		public ComboBoxTreeView()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.buttonDropDown = new System.Windows.Forms.Button();
			this.treeView = new System.Windows.Forms.TreeView();
			this.dropDown = new System.Windows.Forms.ToolStripDropDown();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.BackColor = System.Drawing.SystemColors.Window;
			this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox.Name = "textBox";
			// The box is read-only, so its text changes only through the SelectedNode setter.
			this.textBox.ReadOnly = true;
			// 
			// buttonDropDown
			// 
			this.buttonDropDown.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonDropDown.Name = "buttonDropDown";
			this.buttonDropDown.Size = new System.Drawing.Size(21, 21);
			this.buttonDropDown.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonDropDown_Paint);
			this.buttonDropDown.Click += new System.EventHandler(this.buttonDropDown_Click);
			// 
			// treeView
			// 
			this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			// Keeping the selection highlighted when the tree loses focus means the current choice
			// is still marked the next time the tree opens.
			this.treeView.HideSelection = false;
			this.treeView.Name = "treeView";
			this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
			// 
			// dropDown
			// 
			this.dropDown.Items.Add(new System.Windows.Forms.ToolStripControlHost(this.treeView));
			// With no padding, the tree fills the drop-down right to the edge.
			this.dropDown.Padding = System.Windows.Forms.Padding.Empty;
			// 
			// ComboBoxTreeView
			// 
			this.Controls.Add(this.textBox);
			// Docking runs from the last-added control backwards, so the button takes its 21
			// pixels on the right first and the Fill text box gets the remaining width.
			this.Controls.Add(this.buttonDropDown);
			this.Name = "ComboBoxTreeView";
			this.Size = new System.Drawing.Size(150, 21);
			this.ResumeLayout(false);
		}

		public ImageList ImageList
		{
			get
			{
				return treeView.ImageList;
			}
			set
			{
				treeView.ImageList = value;
			}
		}

		public TreeNodeCollection Nodes
		{
			get
			{
				return treeView.Nodes;
			}
		}

		public TreeNode SelectedNode
		{
			get
			{
				return treeView.SelectedNode;
			}
			set
			{
				treeView.SelectedNode = value;
				// Setting the node also rewrites the box, and a null node clears it to an empty
				// string.
				textBox.Text = (value == null) ? "" : value.Text;
			}
		}

		/// <summary>
		/// The text of the selected node.
		/// </summary>
		public override string Text
		{
			// The getter returns the box's text, which only the SelectedNode setter writes.
			get
			{
				return textBox.Text;
			}
		}

		private void buttonDropDown_Click(object sender, EventArgs e)
		{
			// Font and width are copied on every opening, so the tree follows any later font or
			// width change of the control; its height is always 120 pixels.
			treeView.Font = this.Font;
			treeView.Size = new Size(this.Width, 120);
			// The point is in this control's coordinates, so the tree opens left-aligned just
			// under its bottom edge.
			dropDown.Show(this, new Point(0, this.Height));
		}

		private void buttonDropDown_Paint(object sender, PaintEventArgs e)
		{
			// The combo arrow is always painted in the Normal state, so it does not look pressed
			// while clicked.
			ControlPaint.DrawComboButton(e.Graphics, buttonDropDown.ClientRectangle, ButtonState.Normal);
		}

		private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Going through the property keeps the text box in step with the tree before the
			// drop-down closes.
			SelectedNode = e.Node;
			dropDown.Close();
		}
	}
}
