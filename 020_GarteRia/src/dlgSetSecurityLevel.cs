/*
 * Lets the user choose between two security levels with radio buttons. OK turns the checked option
 * into an enum value and closes the dialog. The caller then reads CountSecurityLevel. optAdmin0
 * starts checked, so accepting without a change gives SECURITY_LEVEL_SYSTEM.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace GarteRia
{
	#region Form Class
	public class dlgSetSecurityLevel : System.Windows.Forms.Form
	{
		
		private System.Windows.Forms.Label labelSelectSecurity;
		private System.Windows.Forms.GroupBox groupBoxSecurity;
		private System.Windows.Forms.RadioButton optAdmin0;
		private System.Windows.Forms.RadioButton optAdmin1;
		private System.Windows.Forms.Button buttonOK;

		/// <summary>
		/// Keeps the enum's default value if the dialog closes without OK.
		/// </summary>
		private UMAPILib.UmapiEnums.UmapiSecurityLevelEnum m_CountSecurityLevel;
		private System.ComponentModel.Container components = null;

		public dlgSetSecurityLevel()
		{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(dlgSetSecurityLevel));
			this.labelSelectSecurity = new System.Windows.Forms.Label();
			this.groupBoxSecurity = new System.Windows.Forms.GroupBox();
			this.optAdmin1 = new System.Windows.Forms.RadioButton();
			this.optAdmin0 = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxSecurity.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelSelectSecurity
			// 
			this.labelSelectSecurity.AccessibleDescription = ((string)(resources.GetObject("labelSelectSecurity.AccessibleDescription")));
			this.labelSelectSecurity.AccessibleName = ((string)(resources.GetObject("labelSelectSecurity.AccessibleName")));
			this.labelSelectSecurity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSelectSecurity.Anchor")));
			this.labelSelectSecurity.AutoSize = ((bool)(resources.GetObject("labelSelectSecurity.AutoSize")));
			this.labelSelectSecurity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSelectSecurity.Dock")));
			this.labelSelectSecurity.Enabled = ((bool)(resources.GetObject("labelSelectSecurity.Enabled")));
			this.labelSelectSecurity.Font = ((System.Drawing.Font)(resources.GetObject("labelSelectSecurity.Font")));
			this.labelSelectSecurity.Image = ((System.Drawing.Image)(resources.GetObject("labelSelectSecurity.Image")));
			this.labelSelectSecurity.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSelectSecurity.ImageAlign")));
			this.labelSelectSecurity.ImageIndex = ((int)(resources.GetObject("labelSelectSecurity.ImageIndex")));
			this.labelSelectSecurity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSelectSecurity.ImeMode")));
			this.labelSelectSecurity.Location = ((System.Drawing.Point)(resources.GetObject("labelSelectSecurity.Location")));
			this.labelSelectSecurity.Name = "labelSelectSecurity";
			this.labelSelectSecurity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSelectSecurity.RightToLeft")));
			this.labelSelectSecurity.Size = ((System.Drawing.Size)(resources.GetObject("labelSelectSecurity.Size")));
			this.labelSelectSecurity.TabIndex = ((int)(resources.GetObject("labelSelectSecurity.TabIndex")));
			this.labelSelectSecurity.Text = resources.GetString("labelSelectSecurity.Text");
			this.labelSelectSecurity.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSelectSecurity.TextAlign")));
			this.labelSelectSecurity.Visible = ((bool)(resources.GetObject("labelSelectSecurity.Visible")));
			// 
			// groupBoxSecurity
			// 
			this.groupBoxSecurity.AccessibleDescription = ((string)(resources.GetObject("groupBoxSecurity.AccessibleDescription")));
			this.groupBoxSecurity.AccessibleName = ((string)(resources.GetObject("groupBoxSecurity.AccessibleName")));
			this.groupBoxSecurity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxSecurity.Anchor")));
			this.groupBoxSecurity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxSecurity.BackgroundImage")));
			this.groupBoxSecurity.Controls.Add(this.optAdmin1);
			this.groupBoxSecurity.Controls.Add(this.optAdmin0);
			this.groupBoxSecurity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxSecurity.Dock")));
			this.groupBoxSecurity.Enabled = ((bool)(resources.GetObject("groupBoxSecurity.Enabled")));
			this.groupBoxSecurity.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxSecurity.Font")));
			this.groupBoxSecurity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxSecurity.ImeMode")));
			this.groupBoxSecurity.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxSecurity.Location")));
			this.groupBoxSecurity.Name = "groupBoxSecurity";
			this.groupBoxSecurity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxSecurity.RightToLeft")));
			this.groupBoxSecurity.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxSecurity.Size")));
			this.groupBoxSecurity.TabIndex = ((int)(resources.GetObject("groupBoxSecurity.TabIndex")));
			this.groupBoxSecurity.TabStop = false;
			this.groupBoxSecurity.Text = resources.GetString("groupBoxSecurity.Text");
			this.groupBoxSecurity.Visible = ((bool)(resources.GetObject("groupBoxSecurity.Visible")));
			// 
			// optAdmin1
			// 
			this.optAdmin1.AccessibleDescription = ((string)(resources.GetObject("optAdmin1.AccessibleDescription")));
			this.optAdmin1.AccessibleName = ((string)(resources.GetObject("optAdmin1.AccessibleName")));
			this.optAdmin1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("optAdmin1.Anchor")));
			this.optAdmin1.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("optAdmin1.Appearance")));
			this.optAdmin1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optAdmin1.BackgroundImage")));
			this.optAdmin1.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optAdmin1.CheckAlign")));
			this.optAdmin1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("optAdmin1.Dock")));
			this.optAdmin1.Enabled = ((bool)(resources.GetObject("optAdmin1.Enabled")));
			this.optAdmin1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("optAdmin1.FlatStyle")));
			this.optAdmin1.Font = ((System.Drawing.Font)(resources.GetObject("optAdmin1.Font")));
			this.optAdmin1.Image = ((System.Drawing.Image)(resources.GetObject("optAdmin1.Image")));
			this.optAdmin1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optAdmin1.ImageAlign")));
			this.optAdmin1.ImageIndex = ((int)(resources.GetObject("optAdmin1.ImageIndex")));
			this.optAdmin1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("optAdmin1.ImeMode")));
			this.optAdmin1.Location = ((System.Drawing.Point)(resources.GetObject("optAdmin1.Location")));
			this.optAdmin1.Name = "optAdmin1";
			this.optAdmin1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("optAdmin1.RightToLeft")));
			this.optAdmin1.Size = ((System.Drawing.Size)(resources.GetObject("optAdmin1.Size")));
			this.optAdmin1.TabIndex = ((int)(resources.GetObject("optAdmin1.TabIndex")));
			this.optAdmin1.Text = resources.GetString("optAdmin1.Text");
			this.optAdmin1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optAdmin1.TextAlign")));
			this.optAdmin1.Visible = ((bool)(resources.GetObject("optAdmin1.Visible")));
			// 
			// optAdmin0
			// 
			this.optAdmin0.AccessibleDescription = ((string)(resources.GetObject("optAdmin0.AccessibleDescription")));
			this.optAdmin0.AccessibleName = ((string)(resources.GetObject("optAdmin0.AccessibleName")));
			this.optAdmin0.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("optAdmin0.Anchor")));
			this.optAdmin0.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("optAdmin0.Appearance")));
			this.optAdmin0.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optAdmin0.BackgroundImage")));
			this.optAdmin0.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optAdmin0.CheckAlign")));
			this.optAdmin0.Checked = true;
			this.optAdmin0.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("optAdmin0.Dock")));
			this.optAdmin0.Enabled = ((bool)(resources.GetObject("optAdmin0.Enabled")));
			this.optAdmin0.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("optAdmin0.FlatStyle")));
			this.optAdmin0.Font = ((System.Drawing.Font)(resources.GetObject("optAdmin0.Font")));
			this.optAdmin0.Image = ((System.Drawing.Image)(resources.GetObject("optAdmin0.Image")));
			this.optAdmin0.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optAdmin0.ImageAlign")));
			this.optAdmin0.ImageIndex = ((int)(resources.GetObject("optAdmin0.ImageIndex")));
			this.optAdmin0.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("optAdmin0.ImeMode")));
			this.optAdmin0.Location = ((System.Drawing.Point)(resources.GetObject("optAdmin0.Location")));
			this.optAdmin0.Name = "optAdmin0";
			this.optAdmin0.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("optAdmin0.RightToLeft")));
			this.optAdmin0.Size = ((System.Drawing.Size)(resources.GetObject("optAdmin0.Size")));
			this.optAdmin0.TabIndex = ((int)(resources.GetObject("optAdmin0.TabIndex")));
			this.optAdmin0.TabStop = true;
			this.optAdmin0.Text = resources.GetString("optAdmin0.Text");
			this.optAdmin0.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("optAdmin0.TextAlign")));
			this.optAdmin0.Visible = ((bool)(resources.GetObject("optAdmin0.Visible")));
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = ((string)(resources.GetObject("buttonOK.AccessibleDescription")));
			this.buttonOK.AccessibleName = ((string)(resources.GetObject("buttonOK.AccessibleName")));
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
			this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
			this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
			this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
			this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
			this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
			this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
			this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
			this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
			this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
			this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
			this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
			this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
			this.buttonOK.Text = resources.GetString("buttonOK.Text");
			this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
			this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// dlgSetSecurityLevel
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxSecurity);
			this.Controls.Add(this.labelSelectSecurity);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "dlgSetSecurityLevel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.groupBoxSecurity.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The group box makes the two options exclusive, so an unchecked optAdmin0 means the other
		/// option is checked and maps to SECURITY_LEVEL_ADMIN.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if(optAdmin0.Checked)
			{
				m_CountSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_LEVEL_SYSTEM;
			}
			else
			{
				m_CountSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_LEVEL_ADMIN;
			}
			Close();
		}

		/// <summary>
		/// Holds the chosen level only after OK has been clicked.
		/// </summary>
		public UMAPILib.UmapiEnums.UmapiSecurityLevelEnum CountSecurityLevel
		{
			get { return m_CountSecurityLevel; }
		}

	}
	#endregion
}
