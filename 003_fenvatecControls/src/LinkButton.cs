/*
 * A link with an image on its left, used as the OK, Cancel and step buttons of the windows.
 * Clicking the link or the image raises LinkClicked with the button itself as sender; Text and
 * LinkText are the same text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace fenvatec.Controls
{
	public class LinkButton : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.LinkLabel linkLabel;

		public event System.Windows.Forms.LinkLabelLinkClickedEventHandler LinkClicked;

		public LinkButton()
		{
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.linkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(28, 32);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.Click += new System.EventHandler(this.pictureBox_Click);
			// 
			// linkLabel
			// 
			this.linkLabel.AutoSize = true;
			this.linkLabel.Name = "linkLabel";
			this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
			// 
			// LinkButton
			// 
			this.Controls.Add(this.linkLabel);
			this.Controls.Add(this.pictureBox);
			this.Name = "LinkButton";
			this.Size = new System.Drawing.Size(150, 32);
			this.ResumeLayout(false);
		}

		public Image Image
		{
			get
			{
				return pictureBox.Image;
			}
			set
			{
				pictureBox.Image = value;
			}
		}

		public string LinkText
		{
			get
			{
				return linkLabel.Text;
			}
			set
			{
				linkLabel.Text = value;
			}
		}

		public override string Text
		{
			get
			{
				return LinkText;
			}
			set
			{
				LinkText = value;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// The link sits beside the image, centred in height.
			linkLabel.Location = new Point(pictureBox.Right, (Height - linkLabel.Height) / 2);
		}

		private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (LinkClicked != null)
				LinkClicked(this, e);
		}

		private void pictureBox_Click(object sender, EventArgs e)
		{
			if (LinkClicked != null && linkLabel.Links.Count > 0)
				LinkClicked(this, new LinkLabelLinkClickedEventArgs(linkLabel.Links[0]));
		}
	}
}
