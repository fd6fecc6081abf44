/*
 * Confirms and carries out the deletion of one Windows account item. Selecting an item builds the
 * message from the saved format and the account name. OnAction removes the account, and it returns
 * false only when it receives no item at all.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using MibeVio.Log;
using MibeVio.UMAPI;
using MibeVio.FMTAPI;
using MibeVio.Types;
using MibeVio.Database;
using MibeVio.Environment;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindowDatabaseDeleteNTAccount.
	/// </summary>
	public class frmActionWindowDatabaseDeleteNTAccount : frmActionWindow
	{
		private System.Windows.Forms.Label labelConfirmation;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		//----------------------------------------------------------
		private string confirmationFormat;
		//----------------------------------------------------------
		public frmActionWindowDatabaseDeleteNTAccount()
		{
			InitializeComponent();

			// The label text is saved once, after InitializeComponent creates the label, so each
			// selection formats from the original text and not from the last message shown.
			confirmationFormat = this.labelConfirmation.Text;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowDatabaseDeleteNTAccount));
            this.labelConfirmation = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panelLeftMargin
            // 
            this.panelLeftMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelLeftMargin.Font")));
            this.panelLeftMargin.Name = "panelLeftMargin";
            this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
            // 
            // linkLabelCancel
            // 
            this.linkLabelCancel.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelCancel.Font")));
            this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
            this.linkLabelCancel.Name = "linkLabelCancel";
            this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
            // 
            // linkLabelApply
            // 
            this.linkLabelApply.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApply.Font")));
            this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
            this.linkLabelApply.Name = "linkLabelApply";
            this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
            // 
            // linkLabelOK
            // 
            this.linkLabelOK.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelOK.Font")));
            this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
            this.linkLabelOK.Name = "linkLabelOK";
            this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
            // 
            // clientSpace
            // 
            this.clientSpace.Location = ((System.Drawing.Point)(resources.GetObject("clientSpace.Location")));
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
            // frmActionWindowDatabaseDeleteNTAccount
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
            this.Name = "frmActionWindowDatabaseDeleteNTAccount";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.clientSpace, 0);
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.linkLabelCancel, 0);
            this.Controls.SetChildIndex(this.linkLabelApply, 0);
            this.Controls.SetChildIndex(this.linkLabelOK, 0);
            this.Controls.SetChildIndex(this.labelConfirmation, 0);
            this.ResumeLayout(false);
        }
		#endregion

		//----------------------------------------------------------
		protected override void OnSelectItem(IBLEItem item)
		{
			BLEItemNTAccount nta = (BLEItemNTAccount) item;
			
			StringBuilder confirmation = new StringBuilder();
			// If the resource text has no {0}, AppendFormat copies it unchanged and the account
			// name does not appear.
			confirmation.AppendFormat(this.confirmationFormat, nta.Name);

			this.labelConfirmation.Text = confirmation.ToString();
		}

		//----------------------------------------------------------
		protected override bool OnAction(IBLEItem item)
		{
			BLEItemNTAccount nta = (BLEItemNTAccount) item;
			// Casting null yields null rather than throwing, so a null item reaches this check and
			// the method returns false without removing anything. Any non-null item of another
			// type throws at the cast above instead.
			if (nta != null)
			{
				nta.Remove();
			}
			else
			{
				return false;
			}
			return true;
		}
	}
}
