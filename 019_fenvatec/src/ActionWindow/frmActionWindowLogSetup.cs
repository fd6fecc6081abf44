/*
 * Shows whether logging is on for the selected log item and lets the user switch it. OnSelectItem
 * copies the item's IsLoggingEnabled into the check box. OnAction passes the check box state back
 * through Setup.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MibeVio.Types;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindowLogSetup.
	/// </summary>
	public class frmActionWindowLogSetup : frmActionWindow
	{
		private System.Windows.Forms.CheckBox checkBoxEnableLog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmActionWindowLogSetup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowLogSetup));
			this.checkBoxEnableLog = new System.Windows.Forms.CheckBox();
			this.clientSpace.SuspendLayout();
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
			this.clientSpace.Controls.Add(this.checkBoxEnableLog);
			this.clientSpace.Location = ((System.Drawing.Point)(resources.GetObject("clientSpace.Location")));
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
			// 
			// checkBoxEnableLog
			// 
			this.checkBoxEnableLog.AccessibleDescription = resources.GetString("checkBoxEnableLog.AccessibleDescription");
			this.checkBoxEnableLog.AccessibleName = resources.GetString("checkBoxEnableLog.AccessibleName");
			this.checkBoxEnableLog.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxEnableLog.Anchor")));
			this.checkBoxEnableLog.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxEnableLog.Appearance")));
			this.checkBoxEnableLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxEnableLog.BackgroundImage")));
			this.checkBoxEnableLog.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxEnableLog.CheckAlign")));
			this.checkBoxEnableLog.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxEnableLog.Dock")));
			this.checkBoxEnableLog.Enabled = ((bool)(resources.GetObject("checkBoxEnableLog.Enabled")));
			this.checkBoxEnableLog.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxEnableLog.FlatStyle")));
			this.checkBoxEnableLog.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxEnableLog.Font")));
			this.checkBoxEnableLog.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxEnableLog.Image")));
			this.checkBoxEnableLog.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxEnableLog.ImageAlign")));
			this.checkBoxEnableLog.ImageIndex = ((int)(resources.GetObject("checkBoxEnableLog.ImageIndex")));
			this.checkBoxEnableLog.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxEnableLog.ImeMode")));
			this.checkBoxEnableLog.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxEnableLog.Location")));
			this.checkBoxEnableLog.Name = "checkBoxEnableLog";
			this.checkBoxEnableLog.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxEnableLog.RightToLeft")));
			this.checkBoxEnableLog.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxEnableLog.Size")));
			this.checkBoxEnableLog.TabIndex = ((int)(resources.GetObject("checkBoxEnableLog.TabIndex")));
			this.checkBoxEnableLog.Text = resources.GetString("checkBoxEnableLog.Text");
			this.checkBoxEnableLog.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxEnableLog.TextAlign")));
			this.checkBoxEnableLog.Visible = ((bool)(resources.GetObject("checkBoxEnableLog.Visible")));
			// 
			// frmActionWindowLogSetup
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowLogSetup";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.clientSpace.ResumeLayout(false);

		}
		#endregion

		protected override void OnSelectItem(IBLEItem item)
		{
			// The cast has no type check, so the selected item must be a MibeVio.Log.BLEItemLog. Any
			// other type throws InvalidCastException here.
			MibeVio.Log.BLEItemLog selectedItem = (MibeVio.Log.BLEItemLog)item;

			checkBoxEnableLog.Checked = selectedItem.IsLoggingEnabled;
		}

		/// <summary>
		/// The same cast rule applies. The method returns true once Setup returns.
		/// </summary>
		protected override bool OnAction(IBLEItem item)
		{
			((MibeVio.Log.BLEItemLog)item).Setup(checkBoxEnableLog.Checked);
			return(true);
		}
	}
}
