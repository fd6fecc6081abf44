/*
 * Shows a borderless popup that lists one link per menu item, sizes itself to fit the links, and
 * runs the chosen item's action. The constructor stacks the links inside a single panel and grows
 * the window as it goes. A click, a loss of focus or the Escape key closes the window, and only a
 * click runs an action.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.FMTAPI;
using System.Resources;

#endregion

namespace fenvatec.seltatraControls
{
	public class BLEItemTreeNodeMenu : Form
	{
		#region Member Variables
		private System.ComponentModel.Container components;
		private int linkTop;
		private Panel panelLinks;
		/// <summary>
		/// Gap in pixels between the window edge and the panel on every side, so each size
		/// calculation counts it twice.
		/// </summary>
		private int margin = 1;
		private int linkHeight = 15;
		#endregion

		#region Constructors and Destructor
		public BLEItemTreeNodeMenu (BLEItemTreeNodeMenuItem[] menuItems)
		{
			InitializeComponent ();
			// Starts as Abort, and nothing in this class sets another result.
			DialogResult = DialogResult.Abort;

			// Starts tiny; the loop below grows the height link by link, and the width is set
			// afterwards from the widest link.
			this.Height = 10;
			this.Width = 10;

			panelLinks.Top = margin;
			panelLinks.Left = margin;
			panelLinks.Height = this.Height - 2 * margin;
			panelLinks.Width = this.Width - 2 * margin;
			// Anchored to all four sides, the panel grows with the window and keeps the margin as
			// the window is resized below.
			panelLinks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			int maxWidth = 0;
			this.SuspendLayout ();
			ResourceManager rm = new ResourceManager ();
			foreach (BLEItemTreeNodeMenuItem menuItem in menuItems)
			{
				LinkLabel ll = new LinkLabel ();
                ll.Font = new System.Drawing.Font ("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
				ll.LinkBehavior = LinkBehavior.HoverUnderline;
				ll.ActiveLinkColor = Color.Black;
				ll.BackColor = panelLinks.BackColor;
				ll.ForeColor = SystemColors.ActiveCaptionText;
				ll.LinkColor = ll.ActiveLinkColor;
				// Links are stacked top to bottom at the running offset, and each later link
				// starts below the one before it.
				ll.Location = new Point (0, linkTop);
				ll.AutoSize = true;
				ll.Height = linkHeight;
				ll.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				ll.Name = menuItem.Key;
				ll.TabStop = true;
				// The shown text is looked up in the resources by the item's key, while the key
				// itself becomes the control's name.
				ll.Text = rm.GetString (menuItem.Key);
				// The item is kept in Tag so the shared click handler can tell which item to run.
				ll.Tag = menuItem;
				ll.LinkClicked += LinkClicked;

				panelLinks.Controls.Add (ll);

				linkTop += ll.Height;
				int width = ll.Width;
				if (width >= maxWidth)
				{
					maxWidth = width;
				}
				// Recomputed after each link, so three links 15 pixels tall bring the offset to 45
				// and, with a margin of 1, make the window 47 pixels high.
				this.Height = linkTop + 2 * margin;
			}

			// The width fits the widest link measured above plus the margin on both sides.
			this.Width = maxWidth + 2 * margin;

			foreach (Control c in panelLinks.Controls)
			{
				if (c.GetType ().Equals (typeof (LinkLabel)))
				{
					LinkLabel ll = (LinkLabel) c;
					ll.AutoSize  = false;
					ll.Height = linkHeight;
					ll.Width = this.Width - 2 * margin;
				}
			}
			this.ResumeLayout ();
		}
		#endregion


		#region Override Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose (disposing);
		}
		#endregion

		#region Windows Form Designer Methods
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
            this.panelLinks = new System.Windows.Forms.Panel ();
            this.SuspendLayout ();
            this.panelLinks.Anchor = AnchorStyles.None;
            this.panelLinks.BackColor = System.Drawing.Color.Ivory;
            this.panelLinks.Location = new System.Drawing.Point (94, 84);
            this.panelLinks.Name = "panelLinks";
            this.panelLinks.Size = new System.Drawing.Size (176, 64);
            this.panelLinks.TabIndex = 0;
            // 
            // BLEItemTreeNodeMenu
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
            this.BackColor = System.Drawing.Color.FromArgb (((System.Byte) (224)), ((System.Byte) (224)), ((System.Byte) (224)));
            this.ClientSize = new System.Drawing.Size (360, 224);
            this.Controls.Add (this.panelLinks);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BLEItemTreeNodeMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BLEItemTreeNodeMenu";
            this.Deactivate += new System.EventHandler (this.BLEItemTreeNodeMenu_Deactivate);
            this.ResumeLayout (false);
		}
		#endregion

		#region Handlers
		private void LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel ll = (LinkLabel)sender;
			// The popup closes first, and then the item taken back from the link's Tag runs its
			// action.
			this.Close ();
			((BLEItemTreeNodeMenuItem) ll.Tag).OnAction ();
		}
		#endregion

		private void BLEItemTreeNodeMenu_Deactivate (object sender, System.EventArgs e)
		{
			// Clicking outside the popup deactivates it, which closes it without running any
			// action.
			this.Close ();
		}

		#region Process keys
		protected override bool ProcessCmdKey (ref Message msg, Keys keyData)
		{
			// Only key-down and system-key-down messages are checked; Escape closes the menu, and
			// the key is still passed on to the base handling.
			if (msg.Msg == 0x100 || msg.Msg == 0x104)
			{
				if (keyData == Keys.Escape)
				{
					this.Close ();
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		#endregion
	}
}
