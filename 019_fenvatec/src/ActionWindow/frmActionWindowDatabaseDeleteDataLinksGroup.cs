/*
 * Confirms and carries out the deletion of a data link group. OnSelectItem fills the saved format
 * with the group's name. OnAction first walks every other group's data links and their database
 * accounts, deleting any reference named after one of this group's Windows accounts. Only after
 * that does it remove the group itself.
 */
using System.Collections;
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
	/// Summary description for frmActionWindowDatabaseDeleteDataLinksGroup.
	/// </summary>
	public class frmActionWindowDatabaseDeleteDataLinksGroup : frmActionWindow
	{
		private System.Windows.Forms.Label labelConfirmation;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		//----------------------------------------------------------
		private string confirmationFormat;
		//----------------------------------------------------------
		public frmActionWindowDatabaseDeleteDataLinksGroup()
		{
			InitializeComponent();

			// The original resource string is captured before OnSelectItem replaces the label
			// text, so every selection formats from it rather than from the previous message.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowDatabaseDeleteDataLinksGroup));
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
            this.linkLabelApply.LinkText = resources.GetString("linkLabelApply.LinkText");
            this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
            this.linkLabelApply.Name = "linkLabelApply";
            this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
            // 
            // linkLabelOK
            // 
            this.linkLabelOK.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelOK.Font")));
            this.linkLabelOK.LinkText = resources.GetString("linkLabelOK.LinkText");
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
            // frmActionWindowDatabaseDeleteDataLinksGroup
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
            this.Name = "frmActionWindowDatabaseDeleteDataLinksGroup";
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
			BLEItemDataLinksGroup dlg = (BLEItemDataLinksGroup) item;

			StringBuilder confirmation = new StringBuilder();
			confirmation.AppendFormat(this.confirmationFormat, dlg.Name);

			this.labelConfirmation.Text = confirmation.ToString();
		}

		//----------------------------------------------------------
		protected override bool OnAction(IBLEItem item)
		{
			BLEItemDataLinksGroup dlg = (BLEItemDataLinksGroup) item;
			
			// for all other datalink group objects, reset (delete) all datalink references
			// that point to the nt accounts of this datalink group.
			IEnumerator e1 = ((IEnumerable)BLEItemDataLinksGroups.GetInstance()).GetEnumerator();
			// This walks every group held by the shared BLEItemDataLinksGroups instance. The
			// nested loops go from group to data link, then to each database account enumerated
			// from that data link, then to each Windows account of the group being deleted.
			while (e1.MoveNext())
			{
				BLEItemDataLinksGroup _dlg = (BLEItemDataLinksGroup) e1.Current;
				if ((object) _dlg.Name != (object) dlg.Name)
				{
					IEnumerator e2 = ((IEnumerable)_dlg.DataLinks).GetEnumerator();
					while (e2.MoveNext())
					{
						BLEItemDataLink _dl = (BLEItemDataLink) e2.Current;
						
						foreach (BLEItemDBAccount dba in _dl)
						{
							foreach (BLEItemNTAccount nta in dlg.NTAccounts)
							{
								// Find returns null when the database account holds no reference
								// under that name, so only existing references are deleted. For
								// example, with two Windows accounts in the deleted group and one
								// data link of three database accounts in another group, six
								// lookups run for that group.
								BLEItemReference r = dba.Find((string) nta.Name);
								if (r != null)
								{
									r.Delete();
								}
							}
						}
					}
				}
			}
			
			// The group is removed only after the loops, which read dlg.NTAccounts on every pass.
			dlg.Remove();
			return true;
		}
	}
}
