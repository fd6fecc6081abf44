/*
 * Asks the user to confirm removing one link between a database account and a Windows account,
 * then removes it. The form's designer text for the label is used as a format string: it is kept
 * once at construction and filled with the selected link's name each time an item is selected.
 * When the action runs, the selected item is removed and the window is allowed to close.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.DirectoryServices;
using fenvatec.Controls;

using MibeVio.Types;
using MibeVio.Log;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.Fentelin;
using MibeVio.UMAPI;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindowDLLDeleteReference.
	/// </summary>
	public class frmActionWindowDatabaseDeleteReference : fenvatec.ActionWindow.frmActionWindow
	{
		private System.Windows.Forms.Label labelConfirmation;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Designer text of labelConfirmation, used as a composite format whose {0} receives the
		/// link name.
		/// </summary>
		private string confirmationFormat;

		/// <summary>
		/// Initializes a new instance of <see cref="frmActionWindowDatabaseDeleteReference"/>
		/// </summary>
		public frmActionWindowDatabaseDeleteReference()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Saved before any selection because OnSelectItem overwrites the label; without this
			// copy, a second selection would format text that was already formatted.
			this.confirmationFormat = this.labelConfirmation.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowDatabaseDeleteReference));
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// panelLeftMargin
			// 
			this.panelLeftMargin.Name = "panelLeftMargin";
			this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
			// 
			// linkLabelApply
			// 
			this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
			this.linkLabelApply.Name = "linkLabelApply";
			this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
			// 
			// linkLabelOK
			// 
			this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
			this.linkLabelOK.Name = "linkLabelOK";
			this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
			// 
			// clientSpace
			// 
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
			// 
			// labelConfirmation
			// 
			this.labelConfirmation.AccessibleDescription = resources.GetString("labelConfirmation.AccessibleDescription");
			this.labelConfirmation.AccessibleName = resources.GetString("labelConfirmation.AccessibleName");
			this.labelConfirmation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelConfirmation.Anchor")));
			this.labelConfirmation.AutoSize = ((bool)(resources.GetObject("labelConfirmation.AutoSize")));
			this.labelConfirmation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelConfirmation.Dock")));
			this.labelConfirmation.Enabled = ((bool)(resources.GetObject("labelConfirmation.Enabled")));
			this.labelConfirmation.Font = ((System.Drawing.Font)(resources.GetObject("labelConfirmation.Font")));
			this.labelConfirmation.Image = ((System.Drawing.Image)(resources.GetObject("labelConfirmation.Image")));
			this.labelConfirmation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConfirmation.ImageAlign")));
			this.labelConfirmation.ImageIndex = ((int)(resources.GetObject("labelConfirmation.ImageIndex")));
			this.labelConfirmation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelConfirmation.ImeMode")));
			this.labelConfirmation.Location = ((System.Drawing.Point)(resources.GetObject("labelConfirmation.Location")));
			this.labelConfirmation.Name = "labelConfirmation";
			this.labelConfirmation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelConfirmation.RightToLeft")));
			this.labelConfirmation.Size = ((System.Drawing.Size)(resources.GetObject("labelConfirmation.Size")));
			this.labelConfirmation.TabIndex = ((int)(resources.GetObject("labelConfirmation.TabIndex")));
			this.labelConfirmation.Text = resources.GetString("labelConfirmation.Text");
			this.labelConfirmation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConfirmation.TextAlign")));
			this.labelConfirmation.Visible = ((bool)(resources.GetObject("labelConfirmation.Visible")));
			// 
			// frmActionWindowDatabaseDeleteReference
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.labelConfirmation);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowDatabaseDeleteReference";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Controls.SetChildIndex(this.panelLeftMargin, 0);
			this.Controls.SetChildIndex(this.linkLabelCancel, 0);
			this.Controls.SetChildIndex(this.linkLabelApply, 0);
			this.Controls.SetChildIndex(this.linkLabelOK, 0);
			this.Controls.SetChildIndex(this.clientSpace, 0);
			this.Controls.SetChildIndex(this.labelConfirmation, 0);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Initializes data in the window.
		/// </summary>
		/// <param name="item"><see cref="IBLEItem"/> selected to do the action.</param>
		protected override void OnSelectItem(IBLEItem item)
		{
			// At this time item is <see cref="BLEItemReference"/>
			BLEItemReference reference = (BLEItemReference)item;
			// For example, a format of "Remove {0}?" and a link named "DOMAIN\\jdoe" give "Remove
			// DOMAIN\\jdoe?".
			StringBuilder temp = new StringBuilder();
			temp.AppendFormat(this.confirmationFormat, reference.Name);
			this.labelConfirmation.Text = temp.ToString();
		}

		/// <summary>
		/// Do the action in the item
		/// </summary>
		/// <param name="item">Item where this action</param>
		/// <returns><B>true</B> true if all thing is right and the windows close without clear the
		/// informations selected; caso contrario, <B>false</B> for continue in this window.</returns>
		/// <exception cref="CancelActionException">this exception is canceled by the user.</exception>
		protected override bool OnAction(IBLEItem item)
		{
			BLEItemReference reference = (BLEItemReference)item;
			// The item is cast without a check, so only link items may be passed here.
			reference.Remove();

			// Returning true lets the window close after the removal.
			return true;
		}
	}
}
