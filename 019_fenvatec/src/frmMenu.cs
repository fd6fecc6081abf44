/*
 * A collapsible menu control made of a title bar and a vertical list of link rows, each row a
 * picture box plus a LinkLabel built from a BLEShortcut. Rows are counted by shortcut key in a
 * Hashtable, so adding the same key again only raises its count, and the row is removed when the
 * count falls back to zero. Clicking the title or the arrow calls Toggle on the current state
 * object, which swaps the menuState field and resizes the control through ChangeHeight.
 * ChangeHeight then raises Resized. menuTop marks where the next row goes and maxHeight follows
 * it, so both are recomputed whenever rows are removed. When the logged user's culture changes,
 * the title and link texts are reloaded from resources.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using MibeVio.Types;
using GarteRia;
using System.Resources;

namespace fenvatec
{
	public class frmMenu : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Created in the constructor and released in Dispose; grayPen draws the one-pixel frame
		/// around the client panel.
		/// </summary>
		private System.Drawing.Pen grayPen , whitePen;
		/// <summary>
		/// Extra pixels added below the last row when maxHeight is computed.
		/// </summary>
		private int margin = 1; 
		/// <summary>
		/// Gap between the control's edge and panelClientRectangle on every side; frmMenu_Resize
		/// applies it, and minHeight counts it twice.
		/// </summary>
		private int borderWidth = 5;
		/// <summary>
		/// maxHeight is the expanded height and minHeight the collapsed height; minHeight is zero
		/// until frmMenu_Load sets it.
		/// </summary>
		private int maxHeight, minHeight;
		private int titleMargin = 2;
		/// <summary>
		/// menuTop is the y position of the next row inside the client panel and grows by
		/// menuHeight for each row; menuLeft is the fixed x indent of every row.
		/// </summary>
		private int menuTop, menuLeft;
		/// <summary>
		/// Next tab index handed to a new link; it only ever increases.
		/// </summary>
		private int tabIndex = 1;
		/// <summary>
		/// Height of every row in pixels, and also the side of each row's square picture box.
		/// </summary>
		private int menuHeight = 18;
		/// <summary>
		/// Maps each shortcut key to an int count of how many times AddLink was called for it.
		/// </summary>
		private System.Collections.Hashtable ShortcutsCount;
		private System.Drawing.Rectangle frame = new Rectangle(0, 0, 0, 0);
		/// <summary>
		/// Where the arrow image was last drawn, in panelArrow coordinates; panelArrow_MouseMove
		/// hit-tests against it.
		/// </summary>
		private System.Drawing.Rectangle pictureLocation;
		private bool isPointerOnPicture;
		private System.Windows.Forms.Cursor oldCursor;
		private System.Windows.Forms.ImageList linkImages;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Pixels per timer tick; each state object gives it a sign.
		/// </summary>
		private int slideStep = 10;
		private System.Windows.Forms.Timer timerSlide;
		LoggedUser loggedUser;
		ResourceManager rm;
		/// <summary>
		/// Always one of the two state objects below; it decides the target height, the arrow image
		/// and what Toggle does.
		/// </summary>
		private menuState menuState;
		private frmMenuCollapsed menuCollapsed;
		private frmMenuExpanded menuExpanded;
		private System.Windows.Forms.Panel panelClientRectangle;
		private System.Windows.Forms.Panel panelTitle;
		private System.Windows.Forms.PictureBox expand;
		private System.Windows.Forms.PictureBox collapse;
		private System.Windows.Forms.Panel panelArrow;
		private System.Windows.Forms.Panel panelIcon;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.PictureBox icon;
		/// <summary>
		/// Resized is raised after every ChangeHeight with null args; ShortcutClicked passes the
		/// clicked BLEShortcut as its sender.
		/// </summary>
		public event EventHandler Resized;
		public event EventHandler ShortcutClicked;
		public frmMenu()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			rm = new ResourceManager(typeof(frmMenu));
			// The timer is added to components, so disposing components also disposes it.
			timerSlide = new Timer(components);
			timerSlide.Interval = 10;
			timerSlide.Tick += new EventHandler(this.timerSlide_Tick);

			menuCollapsed = new frmMenuCollapsed(this);
			menuExpanded = new frmMenuExpanded(this);
			// The menu starts expanded, so its first height is maxHeight.
			this.menuState = menuExpanded;
            
			this.expand.Visible = false;
			this.collapse.Visible = false;

			grayPen = new Pen(Color.LightGray);
			grayPen.Width = 1;
			whitePen = new Pen(Color.White);
			whitePen.Width = 1;

			// MenuTop reads panelTitle.Height, so this has to run after InitializeComponent.
			menuTop = MenuTop;
			menuLeft = 12;
			ShortcutsCount = new Hashtable();

            loggedUser = LoggedUser.GetInstance();
			// Dispose removes this subscription so the LoggedUser instance stops holding this
			// control.
			loggedUser.CultureInfoChanged += new CultureInfoChangedHandler(loggedUser_CultureInfoChanged);

		}

		/// <summary>
		/// Width of one row, which is the client panel width minus the left indent; for example a
		/// 200-pixel panel gives 188.
		/// </summary>
		private int frmMenuWidth
		{
			get{
				 return this.panelClientRectangle.Width - menuLeft;
			}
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

				if(grayPen != null)
				{
					grayPen.Dispose();
				}

				if(whitePen != null)
				{
					whitePen.Dispose();
				}

				if(loggedUser != null)
				{
					// Removing a new delegate instance works because delegates compare equal by
					// target and method.
					loggedUser.CultureInfoChanged -= new CultureInfoChangedHandler(loggedUser_CultureInfoChanged);
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMenu));
			this.linkImages = new System.Windows.Forms.ImageList(this.components);
			this.panelClientRectangle = new System.Windows.Forms.Panel();
			this.expand = new System.Windows.Forms.PictureBox();
			this.collapse = new System.Windows.Forms.PictureBox();
			this.panelTitle = new System.Windows.Forms.Panel();
			this.labelTitle = new System.Windows.Forms.Label();
			this.panelIcon = new System.Windows.Forms.Panel();
			this.icon = new System.Windows.Forms.PictureBox();
			this.panelArrow = new System.Windows.Forms.Panel();
			this.panelClientRectangle.SuspendLayout();
			this.panelTitle.SuspendLayout();
			this.panelIcon.SuspendLayout();
			this.SuspendLayout();
			// 
			// linkImages
			// 
			this.linkImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.linkImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("linkImages.ImageSize")));
			this.linkImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("linkImages.ImageStream")));
			this.linkImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panelClientRectangle
			// 
			this.panelClientRectangle.AccessibleDescription = resources.GetString("panelClientRectangle.AccessibleDescription");
			this.panelClientRectangle.AccessibleName = resources.GetString("panelClientRectangle.AccessibleName");
			this.panelClientRectangle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelClientRectangle.Anchor")));
			this.panelClientRectangle.AutoScroll = ((bool)(resources.GetObject("panelClientRectangle.AutoScroll")));
			this.panelClientRectangle.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelClientRectangle.AutoScrollMargin")));
			this.panelClientRectangle.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelClientRectangle.AutoScrollMinSize")));
			this.panelClientRectangle.BackColor = System.Drawing.SystemColors.Window;
			this.panelClientRectangle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelClientRectangle.BackgroundImage")));
			this.panelClientRectangle.Controls.Add(this.expand);
			this.panelClientRectangle.Controls.Add(this.collapse);
			this.panelClientRectangle.Controls.Add(this.panelTitle);
			this.panelClientRectangle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelClientRectangle.Dock")));
			this.panelClientRectangle.Enabled = ((bool)(resources.GetObject("panelClientRectangle.Enabled")));
			this.panelClientRectangle.Font = ((System.Drawing.Font)(resources.GetObject("panelClientRectangle.Font")));
			this.panelClientRectangle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelClientRectangle.ImeMode")));
			this.panelClientRectangle.Location = ((System.Drawing.Point)(resources.GetObject("panelClientRectangle.Location")));
			this.panelClientRectangle.Name = "panelClientRectangle";
			this.panelClientRectangle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelClientRectangle.RightToLeft")));
			this.panelClientRectangle.Size = ((System.Drawing.Size)(resources.GetObject("panelClientRectangle.Size")));
			this.panelClientRectangle.TabIndex = ((int)(resources.GetObject("panelClientRectangle.TabIndex")));
			this.panelClientRectangle.Text = resources.GetString("panelClientRectangle.Text");
			this.panelClientRectangle.Visible = ((bool)(resources.GetObject("panelClientRectangle.Visible")));
			// 
			// expand
			// 
			this.expand.AccessibleDescription = resources.GetString("expand.AccessibleDescription");
			this.expand.AccessibleName = resources.GetString("expand.AccessibleName");
			this.expand.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("expand.Anchor")));
			this.expand.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("expand.BackgroundImage")));
			this.expand.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("expand.Dock")));
			this.expand.Enabled = ((bool)(resources.GetObject("expand.Enabled")));
			this.expand.Font = ((System.Drawing.Font)(resources.GetObject("expand.Font")));
			this.expand.Image = ((System.Drawing.Image)(resources.GetObject("expand.Image")));
			this.expand.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("expand.ImeMode")));
			this.expand.Location = ((System.Drawing.Point)(resources.GetObject("expand.Location")));
			this.expand.Name = "expand";
			this.expand.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("expand.RightToLeft")));
			this.expand.Size = ((System.Drawing.Size)(resources.GetObject("expand.Size")));
			this.expand.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("expand.SizeMode")));
			this.expand.TabIndex = ((int)(resources.GetObject("expand.TabIndex")));
			this.expand.TabStop = false;
			this.expand.Text = resources.GetString("expand.Text");
			this.expand.Visible = ((bool)(resources.GetObject("expand.Visible")));
			// 
			// collapse
			// 
			this.collapse.AccessibleDescription = resources.GetString("collapse.AccessibleDescription");
			this.collapse.AccessibleName = resources.GetString("collapse.AccessibleName");
			this.collapse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("collapse.Anchor")));
			this.collapse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("collapse.BackgroundImage")));
			this.collapse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("collapse.Dock")));
			this.collapse.Enabled = ((bool)(resources.GetObject("collapse.Enabled")));
			this.collapse.Font = ((System.Drawing.Font)(resources.GetObject("collapse.Font")));
			this.collapse.Image = ((System.Drawing.Image)(resources.GetObject("collapse.Image")));
			this.collapse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("collapse.ImeMode")));
			this.collapse.Location = ((System.Drawing.Point)(resources.GetObject("collapse.Location")));
			this.collapse.Name = "collapse";
			this.collapse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("collapse.RightToLeft")));
			this.collapse.Size = ((System.Drawing.Size)(resources.GetObject("collapse.Size")));
			this.collapse.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("collapse.SizeMode")));
			this.collapse.TabIndex = ((int)(resources.GetObject("collapse.TabIndex")));
			this.collapse.TabStop = false;
			this.collapse.Text = resources.GetString("collapse.Text");
			this.collapse.Visible = ((bool)(resources.GetObject("collapse.Visible")));
			// 
			// panelTitle
			// 
			this.panelTitle.AccessibleDescription = resources.GetString("panelTitle.AccessibleDescription");
			this.panelTitle.AccessibleName = resources.GetString("panelTitle.AccessibleName");
			this.panelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelTitle.Anchor")));
			this.panelTitle.AutoScroll = ((bool)(resources.GetObject("panelTitle.AutoScroll")));
			this.panelTitle.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelTitle.AutoScrollMargin")));
			this.panelTitle.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelTitle.AutoScrollMinSize")));
			this.panelTitle.BackColor = System.Drawing.SystemColors.ControlText;
			this.panelTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTitle.BackgroundImage")));
			this.panelTitle.Controls.Add(this.labelTitle);
			this.panelTitle.Controls.Add(this.panelIcon);
			this.panelTitle.Controls.Add(this.panelArrow);
			this.panelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelTitle.Dock")));
			this.panelTitle.Enabled = ((bool)(resources.GetObject("panelTitle.Enabled")));
			this.panelTitle.Font = ((System.Drawing.Font)(resources.GetObject("panelTitle.Font")));
			this.panelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelTitle.ImeMode")));
			this.panelTitle.Location = ((System.Drawing.Point)(resources.GetObject("panelTitle.Location")));
			this.panelTitle.Name = "panelTitle";
			this.panelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelTitle.RightToLeft")));
			this.panelTitle.Size = ((System.Drawing.Size)(resources.GetObject("panelTitle.Size")));
			this.panelTitle.TabIndex = ((int)(resources.GetObject("panelTitle.TabIndex")));
			this.panelTitle.Text = resources.GetString("panelTitle.Text");
			this.panelTitle.Visible = ((bool)(resources.GetObject("panelTitle.Visible")));
			// 
			// labelTitle
			// 
			this.labelTitle.AccessibleDescription = resources.GetString("labelTitle.AccessibleDescription");
			this.labelTitle.AccessibleName = resources.GetString("labelTitle.AccessibleName");
			this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelTitle.Anchor")));
			this.labelTitle.AutoSize = ((bool)(resources.GetObject("labelTitle.AutoSize")));
			this.labelTitle.BackColor = System.Drawing.SystemColors.Desktop;
			this.labelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelTitle.Dock")));
			this.labelTitle.Enabled = ((bool)(resources.GetObject("labelTitle.Enabled")));
			this.labelTitle.Font = ((System.Drawing.Font)(resources.GetObject("labelTitle.Font")));
			this.labelTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.labelTitle.Image = ((System.Drawing.Image)(resources.GetObject("labelTitle.Image")));
			this.labelTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTitle.ImageAlign")));
			this.labelTitle.ImageIndex = ((int)(resources.GetObject("labelTitle.ImageIndex")));
			this.labelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelTitle.ImeMode")));
			this.labelTitle.Location = ((System.Drawing.Point)(resources.GetObject("labelTitle.Location")));
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelTitle.RightToLeft")));
			this.labelTitle.Size = ((System.Drawing.Size)(resources.GetObject("labelTitle.Size")));
			this.labelTitle.TabIndex = ((int)(resources.GetObject("labelTitle.TabIndex")));
			this.labelTitle.Text = resources.GetString("labelTitle.Text");
			this.labelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTitle.TextAlign")));
			this.labelTitle.Visible = ((bool)(resources.GetObject("labelTitle.Visible")));
			this.labelTitle.MouseEnter += new System.EventHandler(this.labelTitle_MouseEnter);
			this.labelTitle.MouseLeave += new System.EventHandler(this.labelTitle_MouseLeave);
			this.labelTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelTitle_MouseDown);
			// 
			// panelIcon
			// 
			this.panelIcon.AccessibleDescription = resources.GetString("panelIcon.AccessibleDescription");
			this.panelIcon.AccessibleName = resources.GetString("panelIcon.AccessibleName");
			this.panelIcon.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelIcon.Anchor")));
			this.panelIcon.AutoScroll = ((bool)(resources.GetObject("panelIcon.AutoScroll")));
			this.panelIcon.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelIcon.AutoScrollMargin")));
			this.panelIcon.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelIcon.AutoScrollMinSize")));
			this.panelIcon.BackColor = System.Drawing.SystemColors.Desktop;
			this.panelIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelIcon.BackgroundImage")));
			this.panelIcon.Controls.Add(this.icon);
			this.panelIcon.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelIcon.Dock")));
			this.panelIcon.Enabled = ((bool)(resources.GetObject("panelIcon.Enabled")));
			this.panelIcon.Font = ((System.Drawing.Font)(resources.GetObject("panelIcon.Font")));
			this.panelIcon.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelIcon.ImeMode")));
			this.panelIcon.Location = ((System.Drawing.Point)(resources.GetObject("panelIcon.Location")));
			this.panelIcon.Name = "panelIcon";
			this.panelIcon.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelIcon.RightToLeft")));
			this.panelIcon.Size = ((System.Drawing.Size)(resources.GetObject("panelIcon.Size")));
			this.panelIcon.TabIndex = ((int)(resources.GetObject("panelIcon.TabIndex")));
			this.panelIcon.Text = resources.GetString("panelIcon.Text");
			this.panelIcon.Visible = ((bool)(resources.GetObject("panelIcon.Visible")));
			// 
			// icon
			// 
			this.icon.AccessibleDescription = resources.GetString("icon.AccessibleDescription");
			this.icon.AccessibleName = resources.GetString("icon.AccessibleName");
			this.icon.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("icon.Anchor")));
			this.icon.BackColor = System.Drawing.SystemColors.Desktop;
			this.icon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("icon.BackgroundImage")));
			this.icon.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("icon.Dock")));
			this.icon.Enabled = ((bool)(resources.GetObject("icon.Enabled")));
			this.icon.Font = ((System.Drawing.Font)(resources.GetObject("icon.Font")));
			this.icon.Image = ((System.Drawing.Image)(resources.GetObject("icon.Image")));
			this.icon.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("icon.ImeMode")));
			this.icon.Location = ((System.Drawing.Point)(resources.GetObject("icon.Location")));
			this.icon.Name = "icon";
			this.icon.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("icon.RightToLeft")));
			this.icon.Size = ((System.Drawing.Size)(resources.GetObject("icon.Size")));
			this.icon.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("icon.SizeMode")));
			this.icon.TabIndex = ((int)(resources.GetObject("icon.TabIndex")));
			this.icon.TabStop = false;
			this.icon.Text = resources.GetString("icon.Text");
			this.icon.Visible = ((bool)(resources.GetObject("icon.Visible")));
			// 
			// panelArrow
			// 
			this.panelArrow.AccessibleDescription = resources.GetString("panelArrow.AccessibleDescription");
			this.panelArrow.AccessibleName = resources.GetString("panelArrow.AccessibleName");
			this.panelArrow.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelArrow.Anchor")));
			this.panelArrow.AutoScroll = ((bool)(resources.GetObject("panelArrow.AutoScroll")));
			this.panelArrow.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelArrow.AutoScrollMargin")));
			this.panelArrow.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelArrow.AutoScrollMinSize")));
			this.panelArrow.BackColor = System.Drawing.SystemColors.Desktop;
			this.panelArrow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelArrow.BackgroundImage")));
			this.panelArrow.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelArrow.Dock")));
			this.panelArrow.Enabled = ((bool)(resources.GetObject("panelArrow.Enabled")));
			this.panelArrow.Font = ((System.Drawing.Font)(resources.GetObject("panelArrow.Font")));
			this.panelArrow.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelArrow.ImeMode")));
			this.panelArrow.Location = ((System.Drawing.Point)(resources.GetObject("panelArrow.Location")));
			this.panelArrow.Name = "panelArrow";
			this.panelArrow.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelArrow.RightToLeft")));
			this.panelArrow.Size = ((System.Drawing.Size)(resources.GetObject("panelArrow.Size")));
			this.panelArrow.TabIndex = ((int)(resources.GetObject("panelArrow.TabIndex")));
			this.panelArrow.Text = resources.GetString("panelArrow.Text");
			this.panelArrow.Visible = ((bool)(resources.GetObject("panelArrow.Visible")));
			this.panelArrow.Paint += new System.Windows.Forms.PaintEventHandler(this.panelArrow_Paint);
			this.panelArrow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelArrow_MouseMove);
			this.panelArrow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelArrow_MouseDown);
			// 
			// frmMenu
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.panelClientRectangle);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "frmMenu";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Resize += new System.EventHandler(this.frmMenu_Resize);
			this.Load += new System.EventHandler(this.frmMenu_Load);
			this.SizeChanged += new System.EventHandler(this.frmMenu_SizeChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMenu_Paint);
			this.panelClientRectangle.ResumeLayout(false);
			this.panelTitle.ResumeLayout(false);
			this.panelIcon.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmMenu_SizeChanged(object sender, System.EventArgs e)
		{
			this.Refresh();
		}

		private void frmMenu_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			SolidBrush drawBrush = new SolidBrush(BackColor);		
			e.Graphics.FillRectangle(drawBrush, 0, 0, Width, Height);
			drawBrush.Dispose();
			
			int linewidth = 1;
			// The frame starts one pixel up and left of the panel and is one pixel larger; a panel
			// at (5,5) that is 100x50 gives a rectangle at (4,4) sized 101x51, which encloses the
			// panel.
			frame.X = this.panelClientRectangle.Left - linewidth;
			frame.Y = this.panelClientRectangle.Top - linewidth;
			frame.Width = this.panelClientRectangle.Width + linewidth;
			frame.Height = this.panelClientRectangle.Height + linewidth;
			e.Graphics.DrawRectangle(grayPen, frame.X, frame.Y, frame.Width, frame.Height);
		}

		/// <summary>
		/// Refresh repaints right away, and Resized lets the host lay itself out again for the new
		/// height.
		/// </summary>
		private void ChangeHeight(int height)
		{
			Height = height;
			Refresh();
			if (Resized != null){
				Resized.Invoke(this, null);
			}
		}

        private void lblTitle_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.menuState.Toggle();
        }

		/// <summary>
		/// The event is forwarded only when the Tag's exact type is BLEShortcut, and the shortcut
		/// itself is the sender.
		/// </summary>
		private void LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{		
			if (sender is LinkLabel){
				LinkLabel link = (LinkLabel)sender;			
				if (link.Tag != null && link.Tag.GetType().Equals(typeof(BLEShortcut))){
					BLEShortcut shortcut = (BLEShortcut)link.Tag;
					if (ShortcutClicked != null){
						ShortcutClicked.Invoke(shortcut, null);
					}
				}
			}
		}

		public void AddWarning(string warning)
		{
			// With no click handler the row never raises ShortcutClicked and is never underlined.
			AddLink(new BLEShortcut(warning), warning, Color.Red, null);
		}
		
		public void AddShortcut(BLEShortcut shortcut)
		{
			// The label text is looked up in resources by the shortcut key, so it is null when no
			// such resource exists.
			AddLink(shortcut, GetString(shortcut.Key), Color.Black, new LinkLabelLinkClickedEventHandler(LinkClicked));
		}

		public bool Contains(BLEShortcut shortcut)
		{
			// Matching is by key, not by instance.
			return ShortcutsCount.Contains(shortcut.Key);
		}

		/// <summary>
		/// On the first call for a key, a row is placed at menuTop, menuTop moves down one row, and
		/// maxHeight follows it. For example, with MenuTop 24 the row sits at y=24, menuTop becomes
		/// 42 and maxHeight becomes 42+18+1=61. Later calls for the same key only raise the count,
		/// so their text, color and handler are ignored.
		/// </summary>
		protected void AddLink(BLEShortcut shortcut, string linkText, Color linkColor, LinkLabelLinkClickedEventHandler handler)
		{
			if (!ShortcutsCount.Contains(shortcut.Key)){
                
				SuspendLayout();

				PictureBox pictureBox = new PictureBox();
				pictureBox.Location = new System.Drawing.Point(0, 0);
				pictureBox.Size = new System.Drawing.Size(menuHeight, menuHeight);
				// The image is looked up by key in the ImageDictionary singleton.
				Image image = fenvatec.xcsmcControls.ImageDictionary.GetInstance()[shortcut.Key];
				pictureBox.Image = image;
				
				System.Windows.Forms.Panel panelLink = new Panel();
				panelLink.Name = "panelLink";
				panelLink.Location = new System.Drawing.Point(menuLeft, menuTop);
				panelLink.Size = new System.Drawing.Size(frmMenuWidth, menuHeight);
                // Anchoring to the right makes the row stretch when the client panel is resized.
                panelLink.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

                System.Windows.Forms.LinkLabel pictureLinkLabel = new LinkLabel();
				// Each link gets its own Font, which DisposeLinkPanelChildren disposes after the
				// label.
				pictureLinkLabel.Font = new System.Drawing.Font("Verdana",  8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));	
                pictureLinkLabel.LinkBehavior = (handler != null)? System.Windows.Forms.LinkBehavior.HoverUnderline : System.Windows.Forms.LinkBehavior.NeverUnderline;
                pictureLinkLabel.ActiveLinkColor = linkColor;
				pictureLinkLabel.LinkColor = pictureLinkLabel.ActiveLinkColor;
				pictureLinkLabel.BackColor = System.Drawing.SystemColors.Window;
				pictureLinkLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
				pictureLinkLabel.ImageIndex = 0;				
				pictureLinkLabel.Location = new System.Drawing.Point(pictureBox.Width, 0);
				// menuTop moves down only after the panel's location has already used the old
				// value.
				menuTop = menuTop + menuHeight;
				pictureLinkLabel.Name = shortcut.Key;
				pictureLinkLabel.Size = new System.Drawing.Size(panelLink.Width - pictureBox.Width, panelLink.Height);
				pictureLinkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				pictureLinkLabel.AutoSize = false;
				pictureLinkLabel.TabIndex = tabIndex++;
				pictureLinkLabel.TabStop = true;
				pictureLinkLabel.Text = linkText;
				// LinkClicked and the culture refresh read the label's Tag, while RemoveShortcut
				// and Clear find the row through the panel's Tag.
				pictureLinkLabel.Tag = shortcut;
				if (handler != null) pictureLinkLabel.LinkClicked += handler;
		
				panelLink.Controls.Add(pictureBox);
				panelLink.Controls.Add(pictureLinkLabel);
				panelLink.Tag = shortcut;
								
				this.panelClientRectangle.Controls.Add(panelLink);
				
                ResumeLayout();

				maxHeight = menuTop + menuHeight + margin;			
				// While collapsed this keeps minHeight; while expanded it grows to the new
				// maxHeight.
				ChangeHeight(menuState.Height);
				ShortcutsCount[shortcut.Key] = 1;
			}
			else{
				int numShortcuts = (int)ShortcutsCount[shortcut.Key];
				numShortcuts = numShortcuts + 1;
				ShortcutsCount[shortcut.Key] = numShortcuts;
			}
		}
		
		/// <summary>
		/// Builds a copy of the table without the given key, and the caller replaces its field with
		/// it. Each key is cast to string, and the != operator compares string values.
		/// </summary>
		private Hashtable RemoveEntryFromHastable(string key, Hashtable hastable)
		{
			Hashtable newTable = new Hashtable();
			foreach(DictionaryEntry entry in hastable){
				if ((string) entry.Key != key)
					newTable[entry.Key] = entry.Value;
			}
			
			return newTable;
		}

		/// <summary>
		/// A key that is not present is ignored. Each call removes one count, and only when the
		/// count reaches zero are the row panel and its children disposed and the remaining rows
		/// moved up.
		/// </summary>
		public void RemoveShortcut(BLEShortcut shortcut)
		{
			if (ShortcutsCount.Contains(shortcut.Key)){
				
				int numShortcuts = (int)ShortcutsCount[shortcut.Key];
				numShortcuts = numShortcuts - 1;
				ShortcutsCount[shortcut.Key] = numShortcuts;

				if (numShortcuts == 0){					
					ShortcutsCount = RemoveEntryFromHastable(shortcut.Key, ShortcutsCount);
					System.Windows.Forms.Control.ControlCollection controlCollection = panelClientRectangle.Controls;
					// The loop stops at the first matching panel, since AddLink creates only one
					// row per key.
					for (int i = 0; i < controlCollection.Count; i++ ){
						if (controlCollection[i].GetType().Equals(typeof(Panel))){
							Panel aPanel = (Panel)controlCollection[i];
							if (aPanel.Tag != null && aPanel.Tag.GetType().Equals(typeof(BLEShortcut))){
								BLEShortcut aPanelShortcut = (BLEShortcut)aPanel.Tag;
								if (aPanelShortcut.Key == shortcut.Key){
									SuspendLayout();
									DisposeLinkPanelChildren(aPanel);
									aPanel.Controls.Clear();
									// The panel is taken out of the collection before it is
									// disposed.
									controlCollection.RemoveAt(i);
									aPanel.Dispose();
									ResumeLayout();
									// The height is changed directly rather than through
									// ChangeHeight, so Resized is not raised here.
									this.Height = this.Height - menuHeight;
									maxHeight = maxHeight - menuHeight;
									break;
								}
							}
						}
					}

					//recalculate locations
					maxHeight = minHeight;
					// Layout restarts from MenuTop and minHeight, and each remaining row moves up
					// in collection order. With rows left at 24 and 60 and MenuTop 24, they end at
					// 24 and 42, and maxHeight becomes 61.
					menuTop = MenuTop;
					foreach(Control control in controlCollection)
					{						
						if ((control.GetType().Equals(typeof(Panel)))){
							if (control.Tag != null && control.Tag.GetType().Equals(typeof(BLEShortcut))){
								control.Top = menuTop;
								menuTop = menuTop + menuHeight;
								maxHeight = menuTop + menuHeight + margin;
							}
						}										
					}
				}
			}
		}

		/// <summary>
		/// Children are disposed from the end because disposing a child removes it from Controls.
		/// The LinkLabel's font is read before the label is disposed.
		/// </summary>
		private void DisposeLinkPanelChildren(Panel aPanel)
		{
			for (int j = aPanel.Controls.Count - 1; j >= 0; j--){
				Control child = aPanel.Controls[j];
				Font childFont = (child is LinkLabel) ? child.Font : null;
				child.Dispose();
				if (childFont != null) childFont.Dispose();
			}
		}

		/// <summary>
		/// The scan restarts after each removal because RemoveAt shifts the later indices, and it
		/// ends when a full pass finds no row panel. Controls without a BLEShortcut tag, such as
		/// the title and arrow boxes, stay in place. The menu then shrinks to minHeight and all
		/// counts are cleared.
		/// </summary>
		public void Clear()
		{
			SuspendLayout();
			bool clearing = true;
			System.Windows.Forms.Control.ControlCollection cc = panelClientRectangle.Controls;
			while(clearing){
				clearing = false;
				for (int i = 0; i < cc.Count; i++ ){
					if (cc[i].GetType().Equals(typeof(Panel))){
						Panel aPanel = (Panel)cc[i];
						if (aPanel.Tag != null && aPanel.Tag.GetType().Equals(typeof(BLEShortcut))){
							DisposeLinkPanelChildren(aPanel);
							aPanel.Controls.Clear();
							cc.RemoveAt(i);
							aPanel.Dispose();
							clearing = true;
							break;
						}
					}
				}
			}
			ResumeLayout();
			menuTop = MenuTop;
			ChangeHeight(minHeight);
			ShortcutsCount.Clear();
		}
		
		/// <summary>
		/// The title height plus titleMargin above and below it; a 20-pixel title gives 24.
		/// </summary>
		public int MenuTop{
			get{return panelTitle.Height + (2 * titleMargin);}
		}


		/// <summary>
		/// A label whose key has no resource keeps its old text. The LinkArea is reset because the
		/// new text's length can differ from the old one.
		/// </summary>
		private void loggedUser_CultureInfoChanged()
		{			
			labelTitle.Text = GetString("labelTitle.Text");
            

			System.Windows.Forms.Control.ControlCollection controlCollection = panelClientRectangle.Controls;
			for (int i = 0; i < controlCollection.Count; i++ ){
				if (controlCollection[i].GetType().Equals(typeof(Panel))){
					Panel aPanel = (Panel)controlCollection[i];
					for (int j = 0; j < aPanel.Controls.Count; j++){
						Control aControl = (Control)aPanel.Controls[j];
						// Only controls whose exact type is LinkLabel are updated.
						if(aControl.GetType().Equals(typeof(LinkLabel))){						
							LinkLabel aLink = (LinkLabel)aControl;
							if (aLink.Tag != null && aLink.Tag.GetType().Equals(typeof(BLEShortcut)) && GetString(((BLEShortcut)aLink.Tag).Key) != null)
							{
								BLEShortcut aPanelShortcut = (BLEShortcut)aLink.Tag;
								aLink.Text = GetString(aPanelShortcut.Key);																															
								aLink.LinkArea = new LinkArea(0, aLink.Text.Length);
							}
						}
					}
				}
			}

		}

		/// <summary>
		/// Each tick adds the state's SlideStep, +10 when expanded and -10 when collapsed, and the
		/// timer stops once Height equals the state's height; going from 40 to 70 passes through
		/// 50, 60 and 70.
		/// </summary>
		void timerSlide_Tick(object sender, EventArgs e)
		{			
			int newHeight = this.Height + menuState.SlideStep;
			ChangeHeight(newHeight);
			if (this.Height == menuState.Height) 
				timerSlide.Stop();
		}
	
		private void Slide(){
			this.timerSlide.Start();
		}

		/// <summary>
		/// ResourceManager.GetString returns null for a key it does not find, which the culture
		/// refresh checks for.
		/// </summary>
		public string GetString(string key)
		{
			return rm.GetString(key);
		}
	    
		/// <summary>
		/// Keeps the client panel inset by borderWidth on all sides; a 200x100 control gives a
		/// panel at (5,5) sized 190x90.
		/// </summary>
		private void frmMenu_Resize(object sender, System.EventArgs e)
		{
			this.panelClientRectangle.Top = this.borderWidth;
			this.panelClientRectangle.Left = this.borderWidth;
			this.panelClientRectangle.Height = this.Height - 2*this.borderWidth;
			this.panelClientRectangle.Width = this.Width - 2*this.borderWidth;
		}

		private void panelArrow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Image image = this.menuState.Image;
			ImageAttributes imageAttributes = new ImageAttributes();			
			// Channels are scaled to 0..1 for the ColorMatrix.
			float r = this.TitleBackColor.R;
			float rr = this.TitleFontColor.R;			
			float g = this.TitleBackColor.G;
			float gg = this.TitleFontColor.G;
			float b = this.TitleBackColor.B;
			float bb = this.TitleFontColor.B;
			r = r / 255;
			rr = rr / 255;
			g = g / 255;
			gg = gg / 255;
			b = b / 255;
			bb = bb / 255;
			// A pixel's red channel is turned into TitleBackColor, its green channel into
			// TitleFontColor, and its blue channel is added to blue, so a two-tone arrow takes on
			// the title colors.
			ColorMatrix colorMatrix = new ColorMatrix(new float[][]{
				new float[]{r,  g, b, .0f, .0f},
				new float[]{rr, gg, bb, .0f, .0f},
				new float[]{.0f,  .0f,  1f,  0f,  0f},  
				new float[]{.0f,  .0f,  0,   1f,  0f},  
				new float[]{.0f,  .0f,  0f,  0f,  1f}   });
			imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);			
			int imageWidth = image.Width;
			int imageHeight = image.Height;
			// The image is centered; for example a 20-pixel panel and a 16-pixel image give x=2.
			int x = (this.panelArrow.Width - image.Width) / 2;
			int y = (this.panelArrow.Height - image.Height) / 2;
			this.pictureLocation = new System.Drawing.Rectangle(x, y, imageWidth, imageHeight );
			e.Graphics.DrawImage(image, pictureLocation, 0, 0, imageWidth, imageHeight, GraphicsUnit.Pixel, imageAttributes);		
			imageAttributes.Dispose();
		}

		private void panelArrow_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The bounds check includes all four edges. The cursor is saved once on entry and
			// restored on exit, and the change applies to the whole control.
			if (e.X >= this.pictureLocation.X && 
				e.Y >=  this.pictureLocation.Y && 
				e.X <= this.pictureLocation.X + this.pictureLocation.Width && 
				e.Y <= this.pictureLocation.Y + this.pictureLocation.Height)
			{
				if (! this.isPointerOnPicture){
					oldCursor = this.Cursor;
					this.Cursor = Cursors.Hand;
					this.isPointerOnPicture = true;
				}
			}
			else 
			{
				if (this.isPointerOnPicture){
					this.Cursor = oldCursor;
					this.isPointerOnPicture = false;
				}
			}
		}

		private void panelArrow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicks outside the drawn arrow are ignored.
			if (this.isPointerOnPicture){
				this.menuState.Toggle();
			}
		}

		private void frmMenu_Load(object sender, System.EventArgs e)
		{
			// minHeight is the two borders plus the title, and maxHeight takes the height set in
			// the designer; Height is then set directly, without raising Resized.
			this.minHeight = this.borderWidth*2 + this.panelTitle.Height;
			this.maxHeight = this.Height;
			this.Height = this.menuState.Height;
		}

		[Description("The title."), 
		Category("LinkButton"),
		Localizable(true)]
		public string Title
		{
			get
			{
				return this.labelTitle.Text;
			}
			set
			{
				this.labelTitle.Text = value;
			}
		}

		[Description("The title font color.")]
		public System.Drawing.Color TitleFontColor
		{
			get
			{
				return this.labelTitle.ForeColor;
			}
			set
			{
				this.labelTitle.ForeColor = value;
			}
		}

		[Description("The background color of the title.")]
		public System.Drawing.Color TitleBackColor
		{
			get
			{
				return this.labelTitle.BackColor;
			}
			// The setter colors all four title parts, but the getter reads only the label.
			set
			{
				this.panelIcon.BackColor = value;
				this.panelTitle.BackColor = value;
				this.panelArrow.BackColor = value;
				this.labelTitle.BackColor = value;
			}
		}
		
		[Description("Menu Icon visibility.")]
		public bool IsIconVisible
		{
			get{
				return this.icon.Visible;	
			}
			set{				
				this.icon.Visible = value;
				// Shows the icon panel at 24 pixels wide, or hides it with zero width.
				this.panelIcon.Width = (value)? 24 : 0;
			}
		}
		
		[Description("Menu Icon.")]
		public System.Drawing.Image Icon
		{
			get{
				return this.icon.Image;	
			}
			set{				
				// A null image hides the panel, but a later non-null image does not restore its
				// width.
				if (value == null)
					this.panelIcon.Width = 0;

				this.icon.Image = value;
			}
		}

		/// <summary>
		/// Pressing anywhere on the title text toggles the menu.
		/// </summary>
		private void labelTitle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.menuState.Toggle();
		}

		private void labelTitle_MouseEnter(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void labelTitle_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Collapsed state: its target height is minHeight, its SlideStep is negative, and Toggle
		/// switches to the expanded state and jumps straight to maxHeight. Collapse does nothing
		/// here.
		/// </summary>
		public class frmMenuCollapsed : menuState
		{			
			private frmMenu frmMenu;
			private System.Drawing.Image image;
			public frmMenuCollapsed(frmMenu frmMenu)
			{
				this.frmMenu = frmMenu;
                System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(frmMenu));
				// A Bitmap copy of the resource image named expand.Image, drawn tinted by
				// panelArrow_Paint.
				image = new System.Drawing.Bitmap((System.Drawing.Image)(rm.GetObject("expand.Image")));
			}			
			public Image Image
			{
				get
				{
					return image;
				}
			}
			public int Height
			{
				get
				{
					return this.frmMenu.minHeight;
				}
			}
			public void Toggle()
			{
				this.frmMenu.menuState = this.frmMenu.menuExpanded;
				this.frmMenu.ChangeHeight(this.frmMenu.maxHeight);				
			}
			public void Collapse(){}
			public int SlideStep
			{
				get{
					return -1 * this.frmMenu.slideStep;
				}
			}
		}

		/// <summary>
		/// Expanded state: its target height is maxHeight, its SlideStep is positive, and Toggle
		/// switches to the collapsed state and jumps straight to minHeight. Its arrow is a copy of
		/// collapse.Image.
		/// </summary>
		public class frmMenuExpanded : menuState
		{
			private frmMenu frmMenu;
			private System.Drawing.Image image;

			public frmMenuExpanded(frmMenu frmMenu)
			{
				this.frmMenu = frmMenu;
                System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(frmMenu));
                image = new System.Drawing.Bitmap((System.Drawing.Image)(rm.GetObject("collapse.Image")));
			}		
			public int Height
			{
				get
				{
					return this.frmMenu.maxHeight;
				}
			}
			public Image Image
			{
				get
				{
					return image;
				}
			}
			public void Toggle()
			{
				this.frmMenu.menuState = this.frmMenu.menuCollapsed;
				this.frmMenu.ChangeHeight(this.frmMenu.minHeight);
			}
			public void Collapse()
			{
				// Collapse only acts in the expanded state, because the collapsed state's Collapse
				// is empty.
				this.Toggle();
			}
			public int SlideStep
			{
				get{
					return this.frmMenu.slideStep;
				}
			}
		}
	}
}
