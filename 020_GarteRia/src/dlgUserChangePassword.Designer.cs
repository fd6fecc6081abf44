namespace GarteRia
{
    partial class dlgUserChangePassword
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel panelButtons;

        private System.Windows.Forms.Panel panelTopMargin;
        private System.Windows.Forms.Panel panelClient;
        private fenvatec.Controls.TextBoxMandatory textBoxMandatoryNewPasswordConfirmed;
        private fenvatec.Controls.TextBoxMandatory textBoxMandatoryNewPassword;
        private System.Windows.Forms.Panel paneltextBoxMandatoryOldPassword;
        private System.Windows.Forms.TextBox textBoxMandatoryOldPassword;
        private System.Windows.Forms.Panel panelLabels;
        private System.Windows.Forms.Label labelConfirm;
        private System.Windows.Forms.Label labelNewPassword;
        private System.Windows.Forms.Label labelOldPassword;
        protected fenvatec.Controls.LinkButton linkLabelOK;
        protected fenvatec.Controls.LinkButton linkLabelCancel;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgUserChangePassword));
            this.panelButtons = new System.Windows.Forms.Panel();
            this.linkLabelOK = new fenvatec.Controls.LinkButton();
            this.linkLabelCancel = new fenvatec.Controls.LinkButton();
            this.panelTopMargin = new System.Windows.Forms.Panel();
            this.panelClient = new System.Windows.Forms.Panel();
            this.textBoxMandatoryNewPasswordConfirmed = new fenvatec.Controls.TextBoxMandatory();
            this.textBoxMandatoryNewPassword = new fenvatec.Controls.TextBoxMandatory();
            this.paneltextBoxMandatoryOldPassword = new System.Windows.Forms.Panel();
            this.textBoxMandatoryOldPassword= new System.Windows.Forms.TextBox();
            this.panelLabels = new System.Windows.Forms.Panel();
            this.labelConfirm = new System.Windows.Forms.Label();
            this.labelNewPassword = new System.Windows.Forms.Label();
            this.labelOldPassword = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelButtons.SuspendLayout();
            this.paneltextBoxMandatoryOldPassword.SuspendLayout();
            this.panelClient.SuspendLayout();
            this.panelLabels.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.linkLabelOK);
            this.panelButtons.Controls.Add(this.linkLabelCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 80);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(427, 64);
            this.panelButtons.TabIndex = 1;
            // 
            // linkLabelOK
            // 
            this.linkLabelOK.BackColor = System.Drawing.SystemColors.Window;
            this.linkLabelOK.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkLabelOK.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelOK.Image")));
            this.linkLabelOK.LinkText = "OK";
            this.linkLabelOK.Location = new System.Drawing.Point(0, 0);
            this.linkLabelOK.Name = "linkLabelOK";
            this.linkLabelOK.Size = new System.Drawing.Size(427, 32);
            this.linkLabelOK.TabIndex = 17;
            this.linkLabelOK.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOK_LinkClicked);
            // 
            // linkLabelCancel
            // 
            this.linkLabelCancel.BackColor = System.Drawing.SystemColors.Window;
            this.linkLabelCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.linkLabelCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkLabelCancel.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelCancel.Image")));
            this.linkLabelCancel.LinkText = resources.GetString("linkLabelCancel.LinkText");
            this.linkLabelCancel.Location = new System.Drawing.Point(0, 32);
            this.linkLabelCancel.Name = "linkLabelCancel";
            this.linkLabelCancel.Size = new System.Drawing.Size(427, 32);
            this.linkLabelCancel.TabIndex = 16;
            this.linkLabelCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCancel_LinkClicked);
            // 
            // panelTopMargin
            // 
            this.panelTopMargin.BackColor = System.Drawing.Color.White;
            this.panelTopMargin.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopMargin.Location = new System.Drawing.Point(0, 0);
            this.panelTopMargin.Name = "panelTopMargin";
            this.panelTopMargin.Size = new System.Drawing.Size(427, 12);
            this.panelTopMargin.TabIndex = 7;
            // 
            // panelClient
            // 
            this.panelClient.Controls.Add(this.textBoxMandatoryNewPasswordConfirmed);
            this.panelClient.Controls.Add(this.textBoxMandatoryNewPassword);
            this.panelClient.Controls.Add(this.paneltextBoxMandatoryOldPassword);
            this.panelClient.Controls.Add(this.textBoxMandatoryOldPassword);
            this.panelClient.Controls.Add(this.panelLabels);
            this.panelClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelClient.Location = new System.Drawing.Point(0, 12);
            this.panelClient.Name = "panelClient";
            this.panelClient.Size = new System.Drawing.Size(427, 88);
            this.panelClient.TabIndex = 8;
            // 
            // textBoxMandatoryNewPasswordConfirmed
            // 
            this.textBoxMandatoryNewPasswordConfirmed.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMandatoryNewPasswordConfirmed.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxMandatoryNewPasswordConfirmed.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxMandatoryNewPasswordConfirmed.Enabled = false;
            this.textBoxMandatoryNewPasswordConfirmed.Location = new System.Drawing.Point(200, 64);
            this.textBoxMandatoryNewPasswordConfirmed.MaxLength = 0;
            this.textBoxMandatoryNewPasswordConfirmed.Name = "textBoxMandatoryNewPasswordConfirmed";
            this.textBoxMandatoryNewPasswordConfirmed.PasswordChar = '*';
            this.textBoxMandatoryNewPasswordConfirmed.Regex = null;
            this.textBoxMandatoryNewPasswordConfirmed.Size = new System.Drawing.Size(227, 32);
            this.textBoxMandatoryNewPasswordConfirmed.TabIndex = 8;
            // 
            // textBoxMandatoryNewPassword
            // 
            this.textBoxMandatoryNewPassword.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMandatoryNewPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxMandatoryNewPassword.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxMandatoryNewPassword.Location = new System.Drawing.Point(200, 32);
            this.textBoxMandatoryNewPassword.MaxLength = 0;
            this.textBoxMandatoryNewPassword.Name = "textBoxMandatoryNewPassword";
            this.textBoxMandatoryNewPassword.PasswordChar = '*';
            this.textBoxMandatoryNewPassword.Regex = null;
            this.textBoxMandatoryNewPassword.Size = new System.Drawing.Size(227, 32);
            this.textBoxMandatoryNewPassword.TabIndex = 7;
            // 
            // paneltextBoxMandatoryOldPassword
            // 
            this.paneltextBoxMandatoryOldPassword.BackColor = System.Drawing.Color.White;
            this.paneltextBoxMandatoryOldPassword.Dock = System.Windows.Forms.DockStyle.Top;
            this.paneltextBoxMandatoryOldPassword.Location = new System.Drawing.Point(200, 20);
            this.paneltextBoxMandatoryOldPassword.Name = "paneltextBoxMandatoryOldPassword";
            this.paneltextBoxMandatoryOldPassword.Size = new System.Drawing.Size(327, 12);
            this.paneltextBoxMandatoryOldPassword.TabIndex = 6;
            // 
            // textBoxMandatoryOldPassword
            // 
            this.textBoxMandatoryOldPassword.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMandatoryOldPassword.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxMandatoryOldPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textBoxMandatoryOldPassword.Location = new System.Drawing.Point(200, 0);
            this.textBoxMandatoryOldPassword.MaxLength = 0;
            this.textBoxMandatoryOldPassword.Name = "textBoxMandatoryOldPassword";
            this.textBoxMandatoryOldPassword.PasswordChar = '*';
            this.textBoxMandatoryOldPassword.Size = new System.Drawing.Size(227, 20);
            this.textBoxMandatoryOldPassword.TabIndex = 5;
            //
            // panelLabels
            // 
            this.panelLabels.Controls.Add(this.labelConfirm);
            this.panelLabels.Controls.Add(this.labelNewPassword);
            this.panelLabels.Controls.Add(this.labelOldPassword);
            this.panelLabels.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLabels.Location = new System.Drawing.Point(0, 0);
            this.panelLabels.Name = "panelLabels";
            this.panelLabels.Size = new System.Drawing.Size(200, 88);
            this.panelLabels.TabIndex = 2;
            // 
            // labelConfirm
            // 
            this.labelConfirm.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelConfirm.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.labelConfirm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelConfirm.Location = new System.Drawing.Point(0, 64);
            this.labelConfirm.Name = "labelConfirm";
            this.labelConfirm.Size = new System.Drawing.Size(200, 32);
            this.labelConfirm.TabIndex = 5;
            this.labelConfirm.Text = resources.GetString("labelConfirm.Text");
            // 
            // labelNewPassword
            // 
            this.labelNewPassword.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelNewPassword.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.labelNewPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelNewPassword.Location = new System.Drawing.Point(0, 32);
            this.labelNewPassword.Name = "labelNewPassword";
            this.labelNewPassword.Size = new System.Drawing.Size(200, 32);
            this.labelNewPassword.TabIndex = 4;
            this.labelNewPassword.Text = resources.GetString("labelNewPassword.Text");
            //
            // labelOldPassword
            //
            this.labelOldPassword.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelOldPassword.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.labelOldPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelOldPassword.Location = new System.Drawing.Point(0, 0);
            this.labelOldPassword.Name = "labelOldPassword";
            this.labelOldPassword.Size = new System.Drawing.Size(200, 32);
            this.labelOldPassword.TabIndex = 3;
            this.labelOldPassword.Text = resources.GetString("labelOldPassword.Text");
            // 
            // dlgUserChangePassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(427, 184);
            this.Controls.Add(this.panelClient);
            this.Controls.Add(this.panelTopMargin);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "dlgUserChangePassword";
            this.Text = resources.GetString("title.Text");
            this.Load += new System.EventHandler(this.dlgUserChangePassword_Load);
            this.panelButtons.ResumeLayout(false);
            this.panelClient.ResumeLayout(false);
            this.panelLabels.ResumeLayout(false);
            this.paneltextBoxMandatoryOldPassword.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
