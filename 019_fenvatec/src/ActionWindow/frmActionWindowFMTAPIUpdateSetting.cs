/*
 * Edits the shared FMTAPI settings object: OnSelectItem copies its disabled extensions, two debug
 * flags and ODBC separator into the controls, and UpdateSetting writes the controls back once
 * Check passes. OnAction, Apply and OK all go through UpdateSetting, and only the OK path closes
 * the form after success. A BLEFMTAPIException is logged and shown in a message box, and the form
 * stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.FMTAPI;
using log4net;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIUpdateSetting : frmActionWindow
	{
		private System.Windows.Forms.Panel clientZone;
		private System.Windows.Forms.TextBox textBoxDisabledExtensions;
		private System.Windows.Forms.CheckBox checkBoxDebugClint;
		private System.Windows.Forms.CheckBox checkBoxDebugCFFMTMod;
		private System.Windows.Forms.Label labelDisabledExtensions;
		private System.Windows.Forms.Label labelODBCSeparator;
		private System.Windows.Forms.TextBox textBoxODBCSeparator;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region public frmActionWindowFMTAPIUpdateSetting()
		public frmActionWindowFMTAPIUpdateSetting()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}
		#endregion

		#region protected override void Dispose( bool disposing )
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
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIUpdateSetting));
			this.clientZone = new System.Windows.Forms.Panel();
			this.textBoxODBCSeparator = new System.Windows.Forms.TextBox();
			this.labelODBCSeparator = new System.Windows.Forms.Label();
			this.textBoxDisabledExtensions = new System.Windows.Forms.TextBox();
			this.checkBoxDebugClint = new System.Windows.Forms.CheckBox();
			this.checkBoxDebugCFFMTMod = new System.Windows.Forms.CheckBox();
			this.labelDisabledExtensions = new System.Windows.Forms.Label();
			this.clientZone.SuspendLayout();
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
			// clientZone
			// 
			this.clientZone.AccessibleDescription = resources.GetString("clientZone.AccessibleDescription");
			this.clientZone.AccessibleName = resources.GetString("clientZone.AccessibleName");
			this.clientZone.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clientZone.Anchor")));
			this.clientZone.AutoScroll = ((bool)(resources.GetObject("clientZone.AutoScroll")));
			this.clientZone.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("clientZone.AutoScrollMargin")));
			this.clientZone.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("clientZone.AutoScrollMinSize")));
			this.clientZone.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("clientZone.BackgroundImage")));
			this.clientZone.Controls.Add(this.textBoxODBCSeparator);
			this.clientZone.Controls.Add(this.labelODBCSeparator);
			this.clientZone.Controls.Add(this.textBoxDisabledExtensions);
			this.clientZone.Controls.Add(this.checkBoxDebugClint);
			this.clientZone.Controls.Add(this.checkBoxDebugCFFMTMod);
			this.clientZone.Controls.Add(this.labelDisabledExtensions);
			this.clientZone.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("clientZone.Dock")));
			this.clientZone.Enabled = ((bool)(resources.GetObject("clientZone.Enabled")));
			this.clientZone.Font = ((System.Drawing.Font)(resources.GetObject("clientZone.Font")));
			this.clientZone.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clientZone.ImeMode")));
			this.clientZone.Location = ((System.Drawing.Point)(resources.GetObject("clientZone.Location")));
			this.clientZone.Name = "clientZone";
			this.clientZone.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clientZone.RightToLeft")));
			this.clientZone.Size = ((System.Drawing.Size)(resources.GetObject("clientZone.Size")));
			this.clientZone.TabIndex = ((int)(resources.GetObject("clientZone.TabIndex")));
			this.clientZone.Text = resources.GetString("clientZone.Text");
			this.clientZone.Visible = ((bool)(resources.GetObject("clientZone.Visible")));
			// 
			// textBoxODBCSeparator
			// 
			this.textBoxODBCSeparator.AccessibleDescription = resources.GetString("textBoxODBCSeparator.AccessibleDescription");
			this.textBoxODBCSeparator.AccessibleName = resources.GetString("textBoxODBCSeparator.AccessibleName");
			this.textBoxODBCSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxODBCSeparator.Anchor")));
			this.textBoxODBCSeparator.AutoSize = ((bool)(resources.GetObject("textBoxODBCSeparator.AutoSize")));
			this.textBoxODBCSeparator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxODBCSeparator.BackgroundImage")));
			this.textBoxODBCSeparator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxODBCSeparator.Dock")));
			this.textBoxODBCSeparator.Enabled = ((bool)(resources.GetObject("textBoxODBCSeparator.Enabled")));
			this.textBoxODBCSeparator.Font = ((System.Drawing.Font)(resources.GetObject("textBoxODBCSeparator.Font")));
			this.textBoxODBCSeparator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxODBCSeparator.ImeMode")));
			this.textBoxODBCSeparator.Location = ((System.Drawing.Point)(resources.GetObject("textBoxODBCSeparator.Location")));
			this.textBoxODBCSeparator.MaxLength = ((int)(resources.GetObject("textBoxODBCSeparator.MaxLength")));
			this.textBoxODBCSeparator.Multiline = ((bool)(resources.GetObject("textBoxODBCSeparator.Multiline")));
			this.textBoxODBCSeparator.Name = "textBoxODBCSeparator";
			this.textBoxODBCSeparator.PasswordChar = ((char)(resources.GetObject("textBoxODBCSeparator.PasswordChar")));
			this.textBoxODBCSeparator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxODBCSeparator.RightToLeft")));
			this.textBoxODBCSeparator.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxODBCSeparator.ScrollBars")));
			this.textBoxODBCSeparator.Size = ((System.Drawing.Size)(resources.GetObject("textBoxODBCSeparator.Size")));
			this.textBoxODBCSeparator.TabIndex = ((int)(resources.GetObject("textBoxODBCSeparator.TabIndex")));
			this.textBoxODBCSeparator.Text = resources.GetString("textBoxODBCSeparator.Text");
			this.textBoxODBCSeparator.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxODBCSeparator.TextAlign")));
			this.textBoxODBCSeparator.Visible = ((bool)(resources.GetObject("textBoxODBCSeparator.Visible")));
			this.textBoxODBCSeparator.WordWrap = ((bool)(resources.GetObject("textBoxODBCSeparator.WordWrap")));
			// 
			// labelODBCSeparator
			// 
			this.labelODBCSeparator.AccessibleDescription = resources.GetString("labelODBCSeparator.AccessibleDescription");
			this.labelODBCSeparator.AccessibleName = resources.GetString("labelODBCSeparator.AccessibleName");
			this.labelODBCSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelODBCSeparator.Anchor")));
			this.labelODBCSeparator.AutoSize = ((bool)(resources.GetObject("labelODBCSeparator.AutoSize")));
			this.labelODBCSeparator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelODBCSeparator.Dock")));
			this.labelODBCSeparator.Enabled = ((bool)(resources.GetObject("labelODBCSeparator.Enabled")));
			this.labelODBCSeparator.Font = ((System.Drawing.Font)(resources.GetObject("labelODBCSeparator.Font")));
			this.labelODBCSeparator.Image = ((System.Drawing.Image)(resources.GetObject("labelODBCSeparator.Image")));
			this.labelODBCSeparator.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelODBCSeparator.ImageAlign")));
			this.labelODBCSeparator.ImageIndex = ((int)(resources.GetObject("labelODBCSeparator.ImageIndex")));
			this.labelODBCSeparator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelODBCSeparator.ImeMode")));
			this.labelODBCSeparator.Location = ((System.Drawing.Point)(resources.GetObject("labelODBCSeparator.Location")));
			this.labelODBCSeparator.Name = "labelODBCSeparator";
			this.labelODBCSeparator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelODBCSeparator.RightToLeft")));
			this.labelODBCSeparator.Size = ((System.Drawing.Size)(resources.GetObject("labelODBCSeparator.Size")));
			this.labelODBCSeparator.TabIndex = ((int)(resources.GetObject("labelODBCSeparator.TabIndex")));
			this.labelODBCSeparator.Text = resources.GetString("labelODBCSeparator.Text");
			this.labelODBCSeparator.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelODBCSeparator.TextAlign")));
			this.labelODBCSeparator.Visible = ((bool)(resources.GetObject("labelODBCSeparator.Visible")));
			// 
			// textBoxDisabledExtensions
			// 
			this.textBoxDisabledExtensions.AccessibleDescription = resources.GetString("textBoxDisabledExtensions.AccessibleDescription");
			this.textBoxDisabledExtensions.AccessibleName = resources.GetString("textBoxDisabledExtensions.AccessibleName");
			this.textBoxDisabledExtensions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxDisabledExtensions.Anchor")));
			this.textBoxDisabledExtensions.AutoSize = ((bool)(resources.GetObject("textBoxDisabledExtensions.AutoSize")));
			this.textBoxDisabledExtensions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxDisabledExtensions.BackgroundImage")));
			this.textBoxDisabledExtensions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxDisabledExtensions.Dock")));
			this.textBoxDisabledExtensions.Enabled = ((bool)(resources.GetObject("textBoxDisabledExtensions.Enabled")));
			this.textBoxDisabledExtensions.Font = ((System.Drawing.Font)(resources.GetObject("textBoxDisabledExtensions.Font")));
			this.textBoxDisabledExtensions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxDisabledExtensions.ImeMode")));
			this.textBoxDisabledExtensions.Location = ((System.Drawing.Point)(resources.GetObject("textBoxDisabledExtensions.Location")));
			this.textBoxDisabledExtensions.MaxLength = ((int)(resources.GetObject("textBoxDisabledExtensions.MaxLength")));
			this.textBoxDisabledExtensions.Multiline = ((bool)(resources.GetObject("textBoxDisabledExtensions.Multiline")));
			this.textBoxDisabledExtensions.Name = "textBoxDisabledExtensions";
			this.textBoxDisabledExtensions.PasswordChar = ((char)(resources.GetObject("textBoxDisabledExtensions.PasswordChar")));
			this.textBoxDisabledExtensions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxDisabledExtensions.RightToLeft")));
			this.textBoxDisabledExtensions.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxDisabledExtensions.ScrollBars")));
			this.textBoxDisabledExtensions.Size = ((System.Drawing.Size)(resources.GetObject("textBoxDisabledExtensions.Size")));
			this.textBoxDisabledExtensions.TabIndex = ((int)(resources.GetObject("textBoxDisabledExtensions.TabIndex")));
			this.textBoxDisabledExtensions.Text = resources.GetString("textBoxDisabledExtensions.Text");
			this.textBoxDisabledExtensions.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxDisabledExtensions.TextAlign")));
			this.textBoxDisabledExtensions.Visible = ((bool)(resources.GetObject("textBoxDisabledExtensions.Visible")));
			this.textBoxDisabledExtensions.WordWrap = ((bool)(resources.GetObject("textBoxDisabledExtensions.WordWrap")));
			// 
			// checkBoxDebugClint
			// 
			this.checkBoxDebugClint.AccessibleDescription = resources.GetString("checkBoxDebugClint.AccessibleDescription");
			this.checkBoxDebugClint.AccessibleName = resources.GetString("checkBoxDebugClint.AccessibleName");
			this.checkBoxDebugClint.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDebugClint.Anchor")));
			this.checkBoxDebugClint.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDebugClint.Appearance")));
			this.checkBoxDebugClint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDebugClint.BackgroundImage")));
			this.checkBoxDebugClint.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDebugClint.CheckAlign")));
			this.checkBoxDebugClint.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDebugClint.Dock")));
			this.checkBoxDebugClint.Enabled = ((bool)(resources.GetObject("checkBoxDebugClint.Enabled")));
			this.checkBoxDebugClint.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDebugClint.FlatStyle")));
			this.checkBoxDebugClint.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDebugClint.Font")));
			this.checkBoxDebugClint.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDebugClint.Image")));
			this.checkBoxDebugClint.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDebugClint.ImageAlign")));
			this.checkBoxDebugClint.ImageIndex = ((int)(resources.GetObject("checkBoxDebugClint.ImageIndex")));
			this.checkBoxDebugClint.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDebugClint.ImeMode")));
			this.checkBoxDebugClint.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDebugClint.Location")));
			this.checkBoxDebugClint.Name = "checkBoxDebugClint";
			this.checkBoxDebugClint.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDebugClint.RightToLeft")));
			this.checkBoxDebugClint.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDebugClint.Size")));
			this.checkBoxDebugClint.TabIndex = ((int)(resources.GetObject("checkBoxDebugClint.TabIndex")));
			this.checkBoxDebugClint.Text = resources.GetString("checkBoxDebugClint.Text");
			this.checkBoxDebugClint.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDebugClint.TextAlign")));
			this.checkBoxDebugClint.Visible = ((bool)(resources.GetObject("checkBoxDebugClint.Visible")));
			// 
			// checkBoxDebugCFFMTMod
			// 
			this.checkBoxDebugCFFMTMod.AccessibleDescription = resources.GetString("checkBoxDebugCFFMTMod.AccessibleDescription");
			this.checkBoxDebugCFFMTMod.AccessibleName = resources.GetString("checkBoxDebugCFFMTMod.AccessibleName");
			this.checkBoxDebugCFFMTMod.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDebugCFFMTMod.Anchor")));
			this.checkBoxDebugCFFMTMod.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDebugCFFMTMod.Appearance")));
			this.checkBoxDebugCFFMTMod.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDebugCFFMTMod.BackgroundImage")));
			this.checkBoxDebugCFFMTMod.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDebugCFFMTMod.CheckAlign")));
			this.checkBoxDebugCFFMTMod.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDebugCFFMTMod.Dock")));
			this.checkBoxDebugCFFMTMod.Enabled = ((bool)(resources.GetObject("checkBoxDebugCFFMTMod.Enabled")));
			this.checkBoxDebugCFFMTMod.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDebugCFFMTMod.FlatStyle")));
			this.checkBoxDebugCFFMTMod.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDebugCFFMTMod.Font")));
			this.checkBoxDebugCFFMTMod.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDebugCFFMTMod.Image")));
			this.checkBoxDebugCFFMTMod.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDebugCFFMTMod.ImageAlign")));
			this.checkBoxDebugCFFMTMod.ImageIndex = ((int)(resources.GetObject("checkBoxDebugCFFMTMod.ImageIndex")));
			this.checkBoxDebugCFFMTMod.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDebugCFFMTMod.ImeMode")));
			this.checkBoxDebugCFFMTMod.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDebugCFFMTMod.Location")));
			this.checkBoxDebugCFFMTMod.Name = "checkBoxDebugCFFMTMod";
			this.checkBoxDebugCFFMTMod.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDebugCFFMTMod.RightToLeft")));
			this.checkBoxDebugCFFMTMod.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDebugCFFMTMod.Size")));
			this.checkBoxDebugCFFMTMod.TabIndex = ((int)(resources.GetObject("checkBoxDebugCFFMTMod.TabIndex")));
			this.checkBoxDebugCFFMTMod.Text = resources.GetString("checkBoxDebugCFFMTMod.Text");
			this.checkBoxDebugCFFMTMod.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDebugCFFMTMod.TextAlign")));
			this.checkBoxDebugCFFMTMod.Visible = ((bool)(resources.GetObject("checkBoxDebugCFFMTMod.Visible")));
			// 
			// labelDisabledExtensions
			// 
			this.labelDisabledExtensions.AccessibleDescription = resources.GetString("labelDisabledExtensions.AccessibleDescription");
			this.labelDisabledExtensions.AccessibleName = resources.GetString("labelDisabledExtensions.AccessibleName");
			this.labelDisabledExtensions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDisabledExtensions.Anchor")));
			this.labelDisabledExtensions.AutoSize = ((bool)(resources.GetObject("labelDisabledExtensions.AutoSize")));
			this.labelDisabledExtensions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDisabledExtensions.Dock")));
			this.labelDisabledExtensions.Enabled = ((bool)(resources.GetObject("labelDisabledExtensions.Enabled")));
			this.labelDisabledExtensions.Font = ((System.Drawing.Font)(resources.GetObject("labelDisabledExtensions.Font")));
			this.labelDisabledExtensions.Image = ((System.Drawing.Image)(resources.GetObject("labelDisabledExtensions.Image")));
			this.labelDisabledExtensions.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDisabledExtensions.ImageAlign")));
			this.labelDisabledExtensions.ImageIndex = ((int)(resources.GetObject("labelDisabledExtensions.ImageIndex")));
			this.labelDisabledExtensions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDisabledExtensions.ImeMode")));
			this.labelDisabledExtensions.Location = ((System.Drawing.Point)(resources.GetObject("labelDisabledExtensions.Location")));
			this.labelDisabledExtensions.Name = "labelDisabledExtensions";
			this.labelDisabledExtensions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDisabledExtensions.RightToLeft")));
			this.labelDisabledExtensions.Size = ((System.Drawing.Size)(resources.GetObject("labelDisabledExtensions.Size")));
			this.labelDisabledExtensions.TabIndex = ((int)(resources.GetObject("labelDisabledExtensions.TabIndex")));
			this.labelDisabledExtensions.Text = resources.GetString("labelDisabledExtensions.Text");
			this.labelDisabledExtensions.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDisabledExtensions.TextAlign")));
			this.labelDisabledExtensions.Visible = ((bool)(resources.GetObject("labelDisabledExtensions.Visible")));
			// 
			// frmActionWindowFMTAPIUpdateSetting
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.clientZone);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowFMTAPIUpdateSetting";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Controls.SetChildIndex(this.clientSpace, 0);
			this.Controls.SetChildIndex(this.panelLeftMargin, 0);
			this.Controls.SetChildIndex(this.linkLabelCancel, 0);
			this.Controls.SetChildIndex(this.linkLabelApply, 0);
			this.Controls.SetChildIndex(this.linkLabelOK, 0);
			this.Controls.SetChildIndex(this.clientZone, 0);
			this.clientZone.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region protected override void OnSelectItem( IBLEItem item )
		protected override void OnSelectItem( IBLEItem item )
		{
			// The values come from the singleton instance, so the controls show its current state
			// each time an item is selected.
			BLEItemFMTAPISetting setting = BLEItemFMTAPISetting.GetInstance();	

			textBoxDisabledExtensions.Text = setting.DisabledExtensions;
			checkBoxDebugCFFMTMod.Checked = setting.IsApiFmtOnDebug;
			checkBoxDebugClint.Checked = setting.IsClintOnDebug;
			textBoxODBCSeparator.Text = setting.ODBCSeparator;
		}
		#endregion

		#region private void UpdateSetting( bool closeAfter )
		private bool UpdateSetting( bool closeAfter )
		{			
			try{
				// When Check fails, nothing is written and the method returns false without
				// showing any message of its own.
				if ( this.Check() ) {
					BLEItemFMTAPISetting s = BLEItemFMTAPISetting.GetInstance();
					// Argument order mirrors OnSelectItem: the CFFMTMod box carries the API debug
					// flag and comes before the Clint box.
					s.UpdateFmtApiSetting(
						this.textBoxDisabledExtensions.Text,
						this.checkBoxDebugCFFMTMod.Checked,
						this.checkBoxDebugClint.Checked,
						this.textBoxODBCSeparator.Text );
					
					// The form closes only after the write succeeded, so a failed update leaves
					// the user's input in place.
					if ( closeAfter )
						this.Close();
					return true;
				}
			
			}
			catch ( BLEFMTAPIException ex )
			{
				// Only BLEFMTAPIException is caught here; any other exception reaches the caller.
				log.ErrorFormat( "Exception {0}: " + Exception.GetExceptionLocation( ex ), ex.Message );
				MessageBox.Show(
					this,
					ex.Message,
					ex.Source,
					MessageBoxButtons.OK, 
					MessageBoxIcon.Hand );
			}
			return false;
		}
		#endregion

		/// <summary>
		/// The result tells whether the save went through, and this path never closes the form.
		/// </summary>
		protected override bool OnAction( IBLEItem item )
		{
			return this.UpdateSetting( false );
		}

		private void linkLabelApply_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.UpdateSetting( false );
		}

		private void linkLabelOK_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.UpdateSetting( true );

		}
	}

}
