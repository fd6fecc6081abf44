/*
 * A change-password dialog built on frmActionWindow. OnSelectItem stores the account name in
 * UserCode, and the password policy check uses it later. Editing the new password clears and
 * disables the confirmation box and disables OK. Entering the confirmation box runs the policy
 * check, which either re-enables both or shows a warning balloon. OnAction requires the two new
 * entries to match, calls ChangePassword on the account and writes an audit entry on success or
 * failure.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using log4net;

using UMAPILib;

using MibeVio.Database;
using MibeVio.Environment;
using MibeVio.Types;
using MibeVio.UMAPI;

using fenvatec.Controls;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowUMAPIChangePassword : frmActionWindow
	{
        private System.Windows.Forms.Panel panelCaption;
        private System.Windows.Forms.Label labelOldPassword;
        private System.Windows.Forms.TextBox textBoxMandatoryOldPassword;
        private System.Windows.Forms.Label labelNewPassword;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryNewPassword;
		private System.Windows.Forms.Label label1;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryNewPasswordConfirmed;
        private System.Windows.Forms.Panel paneltextBoxMandatoryOldPassword;
        private ToolTip toolTip;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Empty until OnSelectItem runs; it is passed to PasswordPolicy.ValidatePassword along
		/// with the new password.
		/// </summary>
		public string UserCode="";

		public frmActionWindowUMAPIChangePassword()
		{
			InitializeComponent();
		}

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

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Most control properties are read from the form's resource file, so sizes, positions and
		/// texts are changed there rather than here.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowUMAPIChangePassword));
            this.panelCaption = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.labelNewPassword = new System.Windows.Forms.Label();
            this.labelOldPassword = new System.Windows.Forms.Label();
            this.textBoxMandatoryOldPassword = new System.Windows.Forms.TextBox();
            this.textBoxMandatoryNewPassword = new fenvatec.Controls.TextBoxMandatory();
            this.textBoxMandatoryNewPasswordConfirmed = new fenvatec.Controls.TextBoxMandatory();
            this.paneltextBoxMandatoryOldPassword = new System.Windows.Forms.Panel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.clientSpace.SuspendLayout();
            this.panelCaption.SuspendLayout();
            // 
            // panelLeftMargin
            // 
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
            this.clientSpace.Controls.Add(this.textBoxMandatoryNewPasswordConfirmed);
            this.clientSpace.Controls.Add(this.textBoxMandatoryNewPassword);
            this.clientSpace.Controls.Add(this.paneltextBoxMandatoryOldPassword);
            this.clientSpace.Controls.Add(this.textBoxMandatoryOldPassword);
            this.clientSpace.Controls.Add(this.panelCaption);
            this.clientSpace.Location = ((System.Drawing.Point)(resources.GetObject("clientSpace.Location")));
            this.clientSpace.Name = "clientSpace";
            this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
            // 
            // panelCaption
            // 
            this.panelCaption.AccessibleDescription = resources.GetString("panelCaption.AccessibleDescription");
            this.panelCaption.AccessibleName = resources.GetString("panelCaption.AccessibleName");
            this.panelCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelCaption.Anchor")));
            this.panelCaption.AutoScroll = ((bool)(resources.GetObject("panelCaption.AutoScroll")));
            this.panelCaption.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelCaption.AutoScrollMargin")));
            this.panelCaption.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelCaption.AutoScrollMinSize")));
            this.panelCaption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelCaption.BackgroundImage")));
            this.panelCaption.Controls.Add(this.label1);
            this.panelCaption.Controls.Add(this.labelNewPassword);
            this.panelCaption.Controls.Add(this.labelOldPassword);
            this.panelCaption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelCaption.Dock")));
            this.panelCaption.Enabled = ((bool)(resources.GetObject("panelCaption.Enabled")));
            this.panelCaption.Font = ((System.Drawing.Font)(resources.GetObject("panelCaption.Font")));
            this.panelCaption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelCaption.ImeMode")));
            this.panelCaption.Location = ((System.Drawing.Point)(resources.GetObject("panelCaption.Location")));
            this.panelCaption.Name = "panelCaption";
            this.panelCaption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelCaption.RightToLeft")));
            this.panelCaption.Size = ((System.Drawing.Size)(resources.GetObject("panelCaption.Size")));
            this.panelCaption.TabIndex = ((int)(resources.GetObject("panelCaption.TabIndex")));
            this.panelCaption.Text = resources.GetString("panelCaption.Text");
            this.panelCaption.Visible = ((bool)(resources.GetObject("panelCaption.Visible")));
            // 
            // label1
            // 
            this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
            this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
            this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
            this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
            this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
            this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
            this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
            this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
            this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
            this.label1.Name = "label1";
            this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
            this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
            this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
            this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
            // 
            // labelNewPassword
            // 
            this.labelNewPassword.AccessibleDescription = resources.GetString("labelNewPassword.AccessibleDescription");
            this.labelNewPassword.AccessibleName = resources.GetString("labelNewPassword.AccessibleName");
            this.labelNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNewPassword.Anchor")));
            this.labelNewPassword.AutoSize = ((bool)(resources.GetObject("labelNewPassword.AutoSize")));
            this.labelNewPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNewPassword.Dock")));
            this.labelNewPassword.Enabled = ((bool)(resources.GetObject("labelNewPassword.Enabled")));
            this.labelNewPassword.Font = ((System.Drawing.Font)(resources.GetObject("labelNewPassword.Font")));
            this.labelNewPassword.Image = ((System.Drawing.Image)(resources.GetObject("labelNewPassword.Image")));
            this.labelNewPassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewPassword.ImageAlign")));
            this.labelNewPassword.ImageIndex = ((int)(resources.GetObject("labelNewPassword.ImageIndex")));
            this.labelNewPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNewPassword.ImeMode")));
            this.labelNewPassword.Location = ((System.Drawing.Point)(resources.GetObject("labelNewPassword.Location")));
            this.labelNewPassword.Name = "labelNewPassword";
            this.labelNewPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNewPassword.RightToLeft")));
            this.labelNewPassword.Size = ((System.Drawing.Size)(resources.GetObject("labelNewPassword.Size")));
            this.labelNewPassword.TabIndex = ((int)(resources.GetObject("labelNewPassword.TabIndex")));
            this.labelNewPassword.Text = resources.GetString("labelNewPassword.Text");
            this.labelNewPassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewPassword.TextAlign")));
            this.labelNewPassword.Visible = ((bool)(resources.GetObject("labelNewPassword.Visible")));
            // 
            // labelOldPassword
            // 
            this.labelOldPassword.AccessibleDescription = resources.GetString("labelOldPassword.AccessibleDescription");
            this.labelOldPassword.AccessibleName = resources.GetString("labelOldPassword.AccessibleName");
            this.labelOldPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelOldPassword.Anchor")));
            this.labelOldPassword.AutoSize = ((bool)(resources.GetObject("labelOldPassword.AutoSize")));
            this.labelOldPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelOldPassword.Dock")));
            this.labelOldPassword.Enabled = ((bool)(resources.GetObject("labelOldPassword.Enabled")));
            this.labelOldPassword.Font = ((System.Drawing.Font)(resources.GetObject("labelOldPassword.Font")));
            this.labelOldPassword.Image = ((System.Drawing.Image)(resources.GetObject("labelOldPassword.Image")));
            this.labelOldPassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelOldPassword.ImageAlign")));
            this.labelOldPassword.ImageIndex = ((int)(resources.GetObject("labelOldPassword.ImageIndex")));
            this.labelOldPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelOldPassword.ImeMode")));
            this.labelOldPassword.Location = ((System.Drawing.Point)(resources.GetObject("labelOldPassword.Location")));
            this.labelOldPassword.Name = "labelOldPassword";
            this.labelOldPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelOldPassword.RightToLeft")));
            this.labelOldPassword.Size = ((System.Drawing.Size)(resources.GetObject("labelOldPassword.Size")));
            this.labelOldPassword.TabIndex = ((int)(resources.GetObject("labelOldPassword.TabIndex")));
            this.labelOldPassword.Text = resources.GetString("labelOldPassword.Text");
            this.labelOldPassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelOldPassword.TextAlign")));
            this.labelOldPassword.Visible = ((bool)(resources.GetObject("labelOldPassword.Visible")));
            // 
            // textBoxMandatoryOldPassword
            // 
            this.textBoxMandatoryOldPassword.AccessibleDescription = resources.GetString("textBoxMandatoryOldPassword.AccessibleDescription");
            this.textBoxMandatoryOldPassword.AccessibleName = resources.GetString("textBoxMandatoryOldPassword.AccessibleName");
            this.textBoxMandatoryOldPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryOldPassword.Anchor")));
            this.textBoxMandatoryOldPassword.AutoSize = ((bool)(resources.GetObject("textBoxMandatoryOldPassword.AutoSize")));
            this.textBoxMandatoryOldPassword.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMandatoryOldPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryOldPassword.BackgroundImage")));
            this.textBoxMandatoryOldPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryOldPassword.Dock")));
            this.textBoxMandatoryOldPassword.Enabled = ((bool)(resources.GetObject("textBoxMandatoryOldPassword.Enabled")));
            this.textBoxMandatoryOldPassword.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryOldPassword.Font")));
            this.textBoxMandatoryOldPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryOldPassword.ImeMode")));
            this.textBoxMandatoryOldPassword.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryOldPassword.Location")));
            this.textBoxMandatoryOldPassword.MaxLength = ((int)(resources.GetObject("textBoxMandatoryOldPassword.MaxLength")));
            this.textBoxMandatoryOldPassword.Multiline = ((bool)(resources.GetObject("textBoxMandatoryOldPassword.Multiline")));
            this.textBoxMandatoryOldPassword.Name = "textBoxMandatoryOldPassword";
            this.textBoxMandatoryOldPassword.PasswordChar = ((char)(resources.GetObject("textBoxMandatoryOldPassword.PasswordChar")));
            this.textBoxMandatoryOldPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryOldPassword.RightToLeft")));
            this.textBoxMandatoryOldPassword.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxMandatoryOldPassword.ScrollBars")));
            this.textBoxMandatoryOldPassword.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryOldPassword.Size")));
            this.textBoxMandatoryOldPassword.TabIndex = ((int)(resources.GetObject("textBoxMandatoryOldPassword.TabIndex")));
            this.textBoxMandatoryOldPassword.Text = resources.GetString("textBoxMandatoryOldPassword.Text");
            this.textBoxMandatoryOldPassword.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxMandatoryOldPassword.TextAlign")));
            this.textBoxMandatoryOldPassword.Visible = ((bool)(resources.GetObject("textBoxMandatoryOldPassword.Visible")));
            this.textBoxMandatoryOldPassword.WordWrap = ((bool)(resources.GetObject("textBoxMandatoryOldPassword.WordWrap")));
            // 
            // textBoxMandatoryNewPassword
            // 
            this.textBoxMandatoryNewPassword.AccessibleDescription = resources.GetString("textBoxMandatoryNewPassword.AccessibleDescription");
            this.textBoxMandatoryNewPassword.AccessibleName = resources.GetString("textBoxMandatoryNewPassword.AccessibleName");
            this.textBoxMandatoryNewPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryNewPassword.Anchor")));
            this.textBoxMandatoryNewPassword.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryNewPassword.AutoScroll")));
            this.textBoxMandatoryNewPassword.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryNewPassword.AutoScrollMargin")));
            this.textBoxMandatoryNewPassword.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryNewPassword.AutoScrollMinSize")));
            this.textBoxMandatoryNewPassword.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMandatoryNewPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryNewPassword.BackgroundImage")));
            this.textBoxMandatoryNewPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxMandatoryNewPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryNewPassword.Dock")));
            this.textBoxMandatoryNewPassword.Enabled = ((bool)(resources.GetObject("textBoxMandatoryNewPassword.Enabled")));
            this.textBoxMandatoryNewPassword.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryNewPassword.Font")));
            this.textBoxMandatoryNewPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryNewPassword.ImeMode")));
            this.textBoxMandatoryNewPassword.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryNewPassword.Location")));
            this.textBoxMandatoryNewPassword.MaxLength = 0;
            this.textBoxMandatoryNewPassword.Name = "textBoxMandatoryNewPassword";
            this.textBoxMandatoryNewPassword.PasswordChar = '*';
            this.textBoxMandatoryNewPassword.Regex = null;
            this.textBoxMandatoryNewPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryNewPassword.RightToLeft")));
            this.textBoxMandatoryNewPassword.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryNewPassword.Size")));
            this.textBoxMandatoryNewPassword.TabIndex = ((int)(resources.GetObject("textBoxMandatoryNewPassword.TabIndex")));
            this.textBoxMandatoryNewPassword.Visible = ((bool)(resources.GetObject("textBoxMandatoryNewPassword.Visible")));
            this.textBoxMandatoryNewPassword.TextChanged += new System.EventHandler(this.textBoxMandatoryNewPassword_TextChanged);
            // 
            // textBoxMandatoryNewPasswordConfirmed
            // 
            this.textBoxMandatoryNewPasswordConfirmed.AccessibleDescription = resources.GetString("textBoxMandatoryNewPasswordConfirmed.AccessibleDescription");
            this.textBoxMandatoryNewPasswordConfirmed.AccessibleName = resources.GetString("textBoxMandatoryNewPasswordConfirmed.AccessibleName");
            this.textBoxMandatoryNewPasswordConfirmed.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.Anchor")));
            this.textBoxMandatoryNewPasswordConfirmed.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.AutoScroll")));
            this.textBoxMandatoryNewPasswordConfirmed.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.AutoScrollMargin")));
            this.textBoxMandatoryNewPasswordConfirmed.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.AutoScrollMinSize")));
            this.textBoxMandatoryNewPasswordConfirmed.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMandatoryNewPasswordConfirmed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.BackgroundImage")));
            this.textBoxMandatoryNewPasswordConfirmed.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxMandatoryNewPasswordConfirmed.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.Dock")));
            this.textBoxMandatoryNewPasswordConfirmed.Enabled = ((bool)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.Enabled")));
            this.textBoxMandatoryNewPasswordConfirmed.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.Font")));
            this.textBoxMandatoryNewPasswordConfirmed.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.ImeMode")));
            this.textBoxMandatoryNewPasswordConfirmed.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.Location")));
            this.textBoxMandatoryNewPasswordConfirmed.MaxLength = 0;
            this.textBoxMandatoryNewPasswordConfirmed.Name = "textBoxMandatoryNewPasswordConfirmed";
            this.textBoxMandatoryNewPasswordConfirmed.PasswordChar = '*';
            this.textBoxMandatoryNewPasswordConfirmed.Regex = null;
            this.textBoxMandatoryNewPasswordConfirmed.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.RightToLeft")));
            this.textBoxMandatoryNewPasswordConfirmed.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.Size")));
            this.textBoxMandatoryNewPasswordConfirmed.TabIndex = ((int)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.TabIndex")));
            this.textBoxMandatoryNewPasswordConfirmed.Visible = ((bool)(resources.GetObject("textBoxMandatoryNewPasswordConfirmed.Visible")));
            this.textBoxMandatoryNewPasswordConfirmed.Enter += new System.EventHandler(this.textBoxMandatoryNewPasswordConfirmed_Enter);
            // 
            // paneltextBoxMandatoryOldPassword
            // 
            this.paneltextBoxMandatoryOldPassword.AccessibleDescription = resources.GetString("paneltextBoxMandatoryOldPassword.AccessibleDescription");
            this.paneltextBoxMandatoryOldPassword.AccessibleName = resources.GetString("paneltextBoxMandatoryOldPassword.AccessibleName");
            this.paneltextBoxMandatoryOldPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("paneltextBoxMandatoryOldPassword.Anchor")));
            this.paneltextBoxMandatoryOldPassword.AutoScroll = ((bool)(resources.GetObject("paneltextBoxMandatoryOldPassword.AutoScroll")));
            this.paneltextBoxMandatoryOldPassword.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("paneltextBoxMandatoryOldPassword.AutoScrollMargin")));
            this.paneltextBoxMandatoryOldPassword.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("paneltextBoxMandatoryOldPassword.AutoScrollMinSize")));
            this.paneltextBoxMandatoryOldPassword.BackColor = System.Drawing.Color.White;
            this.paneltextBoxMandatoryOldPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("paneltextBoxMandatoryOldPassword.BackgroundImage")));
            this.paneltextBoxMandatoryOldPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("paneltextBoxMandatoryOldPassword.Dock")));
            this.paneltextBoxMandatoryOldPassword.Enabled = ((bool)(resources.GetObject("paneltextBoxMandatoryOldPassword.Enabled")));
            this.paneltextBoxMandatoryOldPassword.Font = ((System.Drawing.Font)(resources.GetObject("paneltextBoxMandatoryOldPassword.Font")));
            this.paneltextBoxMandatoryOldPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("paneltextBoxMandatoryOldPassword.ImeMode")));
            this.paneltextBoxMandatoryOldPassword.Location = ((System.Drawing.Point)(resources.GetObject("paneltextBoxMandatoryOldPassword.Location")));
            this.paneltextBoxMandatoryOldPassword.Name = "paneltextBoxMandatoryOldPassword";
            this.paneltextBoxMandatoryOldPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("paneltextBoxMandatoryOldPassword.RightToLeft")));
            this.paneltextBoxMandatoryOldPassword.Size = ((System.Drawing.Size)(resources.GetObject("paneltextBoxMandatoryOldPassword.Size")));
            this.paneltextBoxMandatoryOldPassword.TabIndex = ((int)(resources.GetObject("paneltextBoxMandatoryOldPassword.TabIndex")));
            this.paneltextBoxMandatoryOldPassword.Text = resources.GetString("paneltextBoxMandatoryOldPassword.Text");
            this.paneltextBoxMandatoryOldPassword.Visible = ((bool)(resources.GetObject("paneltextBoxMandatoryOldPassword.Visible")));
            // 
            // frmActionWindowUMAPIChangePassword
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
            this.Name = "frmActionWindowUMAPIChangePassword";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.clientSpace.ResumeLayout(false);
            this.panelCaption.ResumeLayout(false);

        }
		#endregion

		//------------------------------------------
		protected override void OnSelectItem(IBLEItem item) 
		{
            // The cast throws InvalidCastException for any item that is not a
            // BLEItemUMAPIYourAccount.
            BLEItemUMAPIYourAccount yourAccount = (BLEItemUMAPIYourAccount)item;

            UserCode = yourAccount.Name;
        }

        //--------------------------------------------------
        protected override bool OnAction(IBLEItem item)
        {
            ResourceManager rm = new ResourceManager();
            BLEItemUMAPIYourAccount yourAccount = (BLEItemUMAPIYourAccount)item;

            // A mismatch clears both new-password boxes and returns false, so the account is not
            // touched.
            if (textBoxMandatoryNewPassword.Text != textBoxMandatoryNewPasswordConfirmed.Text)
            {
                string title = rm.GetString("error");
                string msgAlert = rm.GetString("msg_wrong_password");

                MessageBox.Show(this, msgAlert, title, MessageBoxButtons.OK, MessageBoxIcon.Information);

                textBoxMandatoryNewPassword.Text = "";
                textBoxMandatoryNewPasswordConfirmed.Text = "";

                textBoxMandatoryNewPassword.Focus();

                return false;
            }

            // The message is built before the call so the success and failure audit entries share
            // the same text.
            string msg = string.Format(rm.GetString("Audit.UMAPIUserChangedHisPassword"), yourAccount.Name);

            try
            {
                yourAccount.ChangePassword(textBoxMandatoryOldPassword.Text, textBoxMandatoryNewPassword.Text);
                                
                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
            }
            catch (UMAPIException ex)
            {
				System.Windows.Forms.MessageBox.Show(this, ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));

                // Only an invalid old password is handled here: the old-password box is cleared
                // and refocused, and the user can retry. Any other UMAPI error has already been
                // shown and logged, and is then rethrown.
                if ((int)UmapiEnums.ExceptionMessagesEnum.InvalidPassword == (int)ex.Data["ErrorMessageCode"])
                {
                    textBoxMandatoryOldPassword.Text = "";
                    textBoxMandatoryOldPassword.Focus();

                    return false;
                }
                else
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", msg, ex.Message));

                throw ex;
            }

            // Reached only when ChangePassword and the success audit entry both completed without
            // throwing.
            DialogResult = DialogResult.OK;

            return true;
		}

        /// <summary>
        /// Any edit invalidates an earlier confirmation. The confirmation box is enabled only while
        /// the new password is non-empty. OK stays disabled until the confirmation box is entered
        /// and the policy check passes.
        /// </summary>
        private void textBoxMandatoryNewPassword_TextChanged(object sender, EventArgs e)
        {
            toolTip.Hide(textBoxMandatoryNewPasswordConfirmed);
            toolTip.RemoveAll();

            textBoxMandatoryNewPasswordConfirmed.Text = "";
            textBoxMandatoryNewPasswordConfirmed.Enabled = textBoxMandatoryNewPassword.Text.Length > 0;

            linkLabelOK.Enabled = false;
        }

        private void textBoxMandatoryNewPasswordConfirmed_Enter(object sender, EventArgs e)
        {
            string policyNotValidMessage = "";

            // On failure, ValidatePassword fills policyNotValidMessage through the ref argument,
            // and that text is shown in the balloon.
            if (PasswordPolicy.ValidatePassword(textBoxMandatoryNewPassword.Text, UserCode, ref policyNotValidMessage) == false)
            {
                linkLabelOK.Enabled = false;
                textBoxMandatoryNewPasswordConfirmed.Enabled = false;

                this.toolTip.IsBalloon = true;
                this.toolTip.ToolTipIcon = ToolTipIcon.Warning;
                this.toolTip.ToolTipTitle = PasswordPolicy.MESSAGE_WARNING_PASSWORD_POLICY_FAILED;
                // The balloon is placed in the parent's coordinates just below the new-password
                // box. A duration of 1000000000 ms keeps it up until the tooltip is hidden.
                this.toolTip.Show(policyNotValidMessage, textBoxMandatoryNewPassword.Parent, textBoxMandatoryNewPassword.Location.X, textBoxMandatoryNewPassword.Location.Y + textBoxMandatoryNewPassword.PreferredSize.Height - textBoxMandatoryNewPassword.Margin.Top, 1000000000);
                this.toolTip.Show(policyNotValidMessage, textBoxMandatoryNewPassword.Parent, textBoxMandatoryNewPassword.Location.X, textBoxMandatoryNewPassword.Location.Y + textBoxMandatoryNewPassword.PreferredSize.Height - textBoxMandatoryNewPassword.Margin.Top, 1000000000);

                textBoxMandatoryNewPassword.Focus();

                return;
            }

            // The policy passed, so any earlier warning balloon is removed before OK is enabled.
            toolTip.Hide(textBoxMandatoryNewPassword);
            toolTip.RemoveAll();

            linkLabelOK.Enabled = true;
            textBoxMandatoryNewPasswordConfirmed.Enabled = true;

            return;
        }        
	}
}
