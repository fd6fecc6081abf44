/*
 * Wizard step that chooses an account: a network user, a network group or this machine's own
 * account, picked with three radio buttons, and only the panel of the checked button is enabled.
 * The constructor asks the Net API whether the machine is joined to a domain; if it is, the
 * local-system box is filled with the domain name, a backslash, the machine name and "$". The user
 * and group boxes take their text from the directory object picker: typing into them clears the
 * box and opens the picker. isTextChangedInCode marks text written by code, so the TextChanged
 * handlers keep it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using log4net;
using System.Reflection;

using AlreLix.Net.DsObjectPickerWrapper;
using GarteRia;

namespace fenvatec.Wizards
{
	public class StepUser : Step
	{
		#region ATTRIBUTTES

		private static readonly ILog log = LogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel				panelWorkspace;
		private System.Windows.Forms.Label				labelUsers;
		private string									labelUsersFormat;
		private System.Windows.Forms.RadioButton		radioButtonNetworkUser;
		private System.Windows.Forms.Panel				panelNetworkUser;
		private System.Windows.Forms.Panel				panelNetworkUserLeft;
		private System.Windows.Forms.Label				labelAddNames;
		private System.Windows.Forms.LinkLabel			linkLabelSearch;
		private System.Windows.Forms.RadioButton		radioButtonNetworkGroup;
		private System.Windows.Forms.Panel				panelNetworkGroup;
		private System.Windows.Forms.Panel				panelNetworkGroupLeft;
		private System.Windows.Forms.Label				labelAddNamesGroup;
		private System.Windows.Forms.LinkLabel			linkLabelSearchGroup;
		private System.Windows.Forms.RadioButton		radioButtonLocalSystem;
		private System.Windows.Forms.Panel				panelLocalSystem;
		private System.Windows.Forms.Panel				panelLocalSystemLeft;
		private System.Windows.Forms.Label				labelLocalSystem;
		private fenvatec.Controls.TextBoxMandatory		textBoxNTUser;
		private fenvatec.Controls.TextBoxMandatory		textBoxNTGroup;
		private fenvatec.Controls.TextBoxMandatory		textBoxMandatoryLocalSystem;
		private System.Windows.Forms.ImageList imageListLocation;
		private System.Windows.Forms.ImageList imageListUser;
		/// <summary>
		/// Set through NTAccount. OnEnter copies it into the user box each time the step is
		/// entered.
		/// </summary>
		private string ntAccount = null;
		/// <summary>
		/// Raised just before code writes into a box, so that box's TextChanged handler keeps the
		/// text. The handler lowers it again.
		/// </summary>
		private bool isTextChangedInCode = false;
		private String workgroupName;

		#endregion

		#region PUBLIC METHODS

		public StepUser()
		{
			InitializeComponent();
			labelUsersFormat = labelUsers.Text;

			string machineName = "";

			try
			{
				// Obtiene el nombre del servidor: inicio ///////////////////////////////
				IntPtr intPtr;
				int		intStatus;
				int		joinStatus;
			    
				intStatus = PInvoke.NetGetJoinInformation
					(null, out intPtr, out joinStatus);

				// On a failed call, or on any join status but 3, machineName stays "" and the
				// local-system box is left blank. Example: domain "CORP" and machine "PC1" give
				// "CORP\PC1$".
				if (0 == intStatus && IntPtr.Zero != intPtr)
				{
					if (3 == joinStatus)
					{
						string strDomainName = Marshal.PtrToStringUni(intPtr);

						if (null != strDomainName &&
							0 < strDomainName.Length)
						{
							machineName = String.Format("{0}\\{1}$"
									, strDomainName, System.Environment.MachineName);
						}
					}
					
					// The buffer is freed whenever the call succeeded and returned one, whatever
					// the join status was.
					PInvoke.NetApiBufferFree(intPtr);
				}
			}
			catch
			{
			}

			textBoxMandatoryLocalSystem.Text = machineName;
			SetPanelsState();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StepUser));
			this.panelWorkspace = new System.Windows.Forms.Panel();
			this.panelLocalSystem = new System.Windows.Forms.Panel();
			this.textBoxMandatoryLocalSystem = new fenvatec.Controls.TextBoxMandatory();
			this.labelLocalSystem = new System.Windows.Forms.Label();
			this.panelLocalSystemLeft = new System.Windows.Forms.Panel();
			this.radioButtonLocalSystem = new System.Windows.Forms.RadioButton();
			this.panelNetworkUser = new System.Windows.Forms.Panel();
			this.linkLabelSearch = new System.Windows.Forms.LinkLabel();
			this.textBoxNTUser = new fenvatec.Controls.TextBoxMandatory();
			this.labelAddNames = new System.Windows.Forms.Label();
			this.panelNetworkUserLeft = new System.Windows.Forms.Panel();
			this.radioButtonNetworkUser = new System.Windows.Forms.RadioButton();
			this.panelNetworkGroup = new System.Windows.Forms.Panel();
			this.linkLabelSearchGroup = new System.Windows.Forms.LinkLabel();
			this.textBoxNTGroup = new fenvatec.Controls.TextBoxMandatory();
			this.labelAddNamesGroup = new System.Windows.Forms.Label();
			this.panelNetworkGroupLeft = new System.Windows.Forms.Panel();
			this.radioButtonNetworkGroup = new System.Windows.Forms.RadioButton();
			this.labelUsers = new System.Windows.Forms.Label();
			this.imageListLocation = new System.Windows.Forms.ImageList(this.components);
			this.imageListUser = new System.Windows.Forms.ImageList(this.components);
			this.panelWorkspace.SuspendLayout();
			this.panelLocalSystem.SuspendLayout();
			this.panelNetworkUser.SuspendLayout();
			this.panelNetworkGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelWorkspace
			// 
			this.panelWorkspace.AccessibleDescription = ((string)(resources.GetObject("panelWorkspace.AccessibleDescription")));
			this.panelWorkspace.AccessibleName = ((string)(resources.GetObject("panelWorkspace.AccessibleName")));
			this.panelWorkspace.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelWorkspace.Anchor")));
			this.panelWorkspace.AutoScroll = ((bool)(resources.GetObject("panelWorkspace.AutoScroll")));
			this.panelWorkspace.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelWorkspace.AutoScrollMargin")));
			this.panelWorkspace.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelWorkspace.AutoScrollMinSize")));
			this.panelWorkspace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelWorkspace.BackgroundImage")));
			this.panelWorkspace.Controls.Add(this.panelLocalSystem);
			this.panelWorkspace.Controls.Add(this.radioButtonLocalSystem);
			this.panelWorkspace.Controls.Add(this.panelNetworkGroup);
			this.panelWorkspace.Controls.Add(this.radioButtonNetworkGroup);
			this.panelWorkspace.Controls.Add(this.panelNetworkUser);
			this.panelWorkspace.Controls.Add(this.radioButtonNetworkUser);
			this.panelWorkspace.Controls.Add(this.labelUsers);
			this.panelWorkspace.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelWorkspace.Dock")));
			this.panelWorkspace.Enabled = ((bool)(resources.GetObject("panelWorkspace.Enabled")));
			this.panelWorkspace.Font = ((System.Drawing.Font)(resources.GetObject("panelWorkspace.Font")));
			this.panelWorkspace.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelWorkspace.ImeMode")));
			this.panelWorkspace.Location = ((System.Drawing.Point)(resources.GetObject("panelWorkspace.Location")));
			this.panelWorkspace.Name = "panelWorkspace";
			this.panelWorkspace.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelWorkspace.RightToLeft")));
			this.panelWorkspace.Size = ((System.Drawing.Size)(resources.GetObject("panelWorkspace.Size")));
			this.panelWorkspace.TabIndex = ((int)(resources.GetObject("panelWorkspace.TabIndex")));
			this.panelWorkspace.Text = resources.GetString("panelWorkspace.Text");
			this.panelWorkspace.Visible = ((bool)(resources.GetObject("panelWorkspace.Visible")));
			// 
			// panelLocalSystem
			// 
			this.panelLocalSystem.AccessibleDescription = resources.GetString("panelLocalSystem.AccessibleDescription");
			this.panelLocalSystem.AccessibleName = resources.GetString("panelLocalSystem.AccessibleName");
			this.panelLocalSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelLocalSystem.Anchor")));
			this.panelLocalSystem.AutoScroll = ((bool)(resources.GetObject("panelLocalSystem.AutoScroll")));
			this.panelLocalSystem.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelLocalSystem.AutoScrollMargin")));
			this.panelLocalSystem.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelLocalSystem.AutoScrollMinSize")));
			this.panelLocalSystem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelLocalSystem.BackgroundImage")));
			this.panelLocalSystem.Controls.Add(this.textBoxMandatoryLocalSystem);
			this.panelLocalSystem.Controls.Add(this.labelLocalSystem);
			this.panelLocalSystem.Controls.Add(this.panelLocalSystemLeft);
			this.panelLocalSystem.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelLocalSystem.Dock")));
			this.panelLocalSystem.Enabled = ((bool)(resources.GetObject("panelLocalSystem.Enabled")));
			this.panelLocalSystem.Font = ((System.Drawing.Font)(resources.GetObject("panelLocalSystem.Font")));
			this.panelLocalSystem.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelLocalSystem.ImeMode")));
			this.panelLocalSystem.Location = ((System.Drawing.Point)(resources.GetObject("panelLocalSystem.Location")));
			this.panelLocalSystem.Name = "panelLocalSystem";
			this.panelLocalSystem.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelLocalSystem.RightToLeft")));
			this.panelLocalSystem.Size = ((System.Drawing.Size)(resources.GetObject("panelLocalSystem.Size")));
			this.panelLocalSystem.TabIndex = ((int)(resources.GetObject("panelLocalSystem.TabIndex")));
			this.panelLocalSystem.Text = resources.GetString("panelLocalSystem.Text");
			this.panelLocalSystem.Visible = ((bool)(resources.GetObject("panelLocalSystem.Visible")));
			// 
			// textBoxMandatoryLocalSystem
			// 
			this.textBoxMandatoryLocalSystem.AccessibleDescription = resources.GetString("textBoxMandatoryLocalSystem.AccessibleDescription");
			this.textBoxMandatoryLocalSystem.AccessibleName = resources.GetString("textBoxMandatoryLocalSystem.AccessibleName");
			this.textBoxMandatoryLocalSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryLocalSystem.Anchor")));
			this.textBoxMandatoryLocalSystem.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryLocalSystem.AutoScroll")));
			this.textBoxMandatoryLocalSystem.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryLocalSystem.AutoScrollMargin")));
			this.textBoxMandatoryLocalSystem.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryLocalSystem.AutoScrollMinSize")));
			this.textBoxMandatoryLocalSystem.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryLocalSystem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryLocalSystem.BackgroundImage")));
			this.textBoxMandatoryLocalSystem.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.textBoxMandatoryLocalSystem.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryLocalSystem.Dock")));
			this.textBoxMandatoryLocalSystem.Enabled = ((bool)(resources.GetObject("textBoxMandatoryLocalSystem.Enabled")));
			this.textBoxMandatoryLocalSystem.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryLocalSystem.Font")));
			this.textBoxMandatoryLocalSystem.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryLocalSystem.ImeMode")));
			this.textBoxMandatoryLocalSystem.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryLocalSystem.Location")));
			this.textBoxMandatoryLocalSystem.MaxLength = 0;
			this.textBoxMandatoryLocalSystem.Name = "textBoxMandatoryLocalSystem";
			this.textBoxMandatoryLocalSystem.PasswordChar = '\0';
			this.textBoxMandatoryLocalSystem.Regex = null;
			this.textBoxMandatoryLocalSystem.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryLocalSystem.RightToLeft")));
			this.textBoxMandatoryLocalSystem.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryLocalSystem.Size")));
			this.textBoxMandatoryLocalSystem.TabIndex = ((int)(resources.GetObject("textBoxMandatoryLocalSystem.TabIndex")));
			this.textBoxMandatoryLocalSystem.Visible = ((bool)(resources.GetObject("textBoxMandatoryLocalSystem.Visible")));
			// 
			// labelLocalSystem
			// 
			this.labelLocalSystem.AccessibleDescription = resources.GetString("labelLocalSystem.AccessibleDescription");
			this.labelLocalSystem.AccessibleName = resources.GetString("labelLocalSystem.AccessibleName");
			this.labelLocalSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelLocalSystem.Anchor")));
			this.labelLocalSystem.AutoSize = ((bool)(resources.GetObject("labelLocalSystem.AutoSize")));
			this.labelLocalSystem.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelLocalSystem.Dock")));
			this.labelLocalSystem.Enabled = ((bool)(resources.GetObject("labelLocalSystem.Enabled")));
			this.labelLocalSystem.Font = ((System.Drawing.Font)(resources.GetObject("labelLocalSystem.Font")));
			this.labelLocalSystem.Image = ((System.Drawing.Image)(resources.GetObject("labelLocalSystem.Image")));
			this.labelLocalSystem.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLocalSystem.ImageAlign")));
			this.labelLocalSystem.ImageIndex = ((int)(resources.GetObject("labelLocalSystem.ImageIndex")));
			this.labelLocalSystem.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelLocalSystem.ImeMode")));
			this.labelLocalSystem.Location = ((System.Drawing.Point)(resources.GetObject("labelLocalSystem.Location")));
			this.labelLocalSystem.Name = "labelLocalSystem";
			this.labelLocalSystem.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelLocalSystem.RightToLeft")));
			this.labelLocalSystem.Size = ((System.Drawing.Size)(resources.GetObject("labelLocalSystem.Size")));
			this.labelLocalSystem.TabIndex = ((int)(resources.GetObject("labelLocalSystem.TabIndex")));
			this.labelLocalSystem.Text = resources.GetString("labelLocalSystem.Text");
			this.labelLocalSystem.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLocalSystem.TextAlign")));
			this.labelLocalSystem.Visible = ((bool)(resources.GetObject("labelLocalSystem.Visible")));
			// 
			// panelLocalSystemLeft
			// 
			this.panelLocalSystemLeft.AccessibleDescription = resources.GetString("panelLocalSystemLeft.AccessibleDescription");
			this.panelLocalSystemLeft.AccessibleName = resources.GetString("panelLocalSystemLeft.AccessibleName");
			this.panelLocalSystemLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelLocalSystemLeft.Anchor")));
			this.panelLocalSystemLeft.AutoScroll = ((bool)(resources.GetObject("panelLocalSystemLeft.AutoScroll")));
			this.panelLocalSystemLeft.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelLocalSystemLeft.AutoScrollMargin")));
			this.panelLocalSystemLeft.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelLocalSystemLeft.AutoScrollMinSize")));
			this.panelLocalSystemLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelLocalSystemLeft.BackgroundImage")));
			this.panelLocalSystemLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelLocalSystemLeft.Dock")));
			this.panelLocalSystemLeft.Enabled = ((bool)(resources.GetObject("panelLocalSystemLeft.Enabled")));
			this.panelLocalSystemLeft.Font = ((System.Drawing.Font)(resources.GetObject("panelLocalSystemLeft.Font")));
			this.panelLocalSystemLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelLocalSystemLeft.ImeMode")));
			this.panelLocalSystemLeft.Location = ((System.Drawing.Point)(resources.GetObject("panelLocalSystemLeft.Location")));
			this.panelLocalSystemLeft.Name = "panelLocalSystemLeft";
			this.panelLocalSystemLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelLocalSystemLeft.RightToLeft")));
			this.panelLocalSystemLeft.Size = ((System.Drawing.Size)(resources.GetObject("panelLocalSystemLeft.Size")));
			this.panelLocalSystemLeft.TabIndex = ((int)(resources.GetObject("panelLocalSystemLeft.TabIndex")));
			this.panelLocalSystemLeft.Text = resources.GetString("panelLocalSystemLeft.Text");
			this.panelLocalSystemLeft.Visible = ((bool)(resources.GetObject("panelLocalSystemLeft.Visible")));
			// 
			// radioButtonLocalSystem
			// 
			this.radioButtonLocalSystem.AccessibleDescription = resources.GetString("radioButtonLocalSystem.AccessibleDescription");
			this.radioButtonLocalSystem.AccessibleName = resources.GetString("radioButtonLocalSystem.AccessibleName");
			this.radioButtonLocalSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonLocalSystem.Anchor")));
			this.radioButtonLocalSystem.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonLocalSystem.Appearance")));
			this.radioButtonLocalSystem.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonLocalSystem.BackgroundImage")));
			this.radioButtonLocalSystem.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonLocalSystem.CheckAlign")));
			this.radioButtonLocalSystem.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonLocalSystem.Dock")));
			this.radioButtonLocalSystem.Enabled = ((bool)(resources.GetObject("radioButtonLocalSystem.Enabled")));
			this.radioButtonLocalSystem.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonLocalSystem.FlatStyle")));
			this.radioButtonLocalSystem.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonLocalSystem.Font")));
			this.radioButtonLocalSystem.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonLocalSystem.Image")));
			this.radioButtonLocalSystem.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonLocalSystem.ImageAlign")));
			this.radioButtonLocalSystem.ImageIndex = ((int)(resources.GetObject("radioButtonLocalSystem.ImageIndex")));
			this.radioButtonLocalSystem.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonLocalSystem.ImeMode")));
			this.radioButtonLocalSystem.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonLocalSystem.Location")));
			this.radioButtonLocalSystem.Name = "radioButtonLocalSystem";
			this.radioButtonLocalSystem.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonLocalSystem.RightToLeft")));
			this.radioButtonLocalSystem.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonLocalSystem.Size")));
			this.radioButtonLocalSystem.TabIndex = ((int)(resources.GetObject("radioButtonLocalSystem.TabIndex")));
			this.radioButtonLocalSystem.Text = resources.GetString("radioButtonLocalSystem.Text");
			this.radioButtonLocalSystem.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonLocalSystem.TextAlign")));
			this.radioButtonLocalSystem.Visible = ((bool)(resources.GetObject("radioButtonLocalSystem.Visible")));
			// 
			// panelNetworkUser
			// 
			this.panelNetworkUser.AccessibleDescription = resources.GetString("panelNetworkUser.AccessibleDescription");
			this.panelNetworkUser.AccessibleName = resources.GetString("panelNetworkUser.AccessibleName");
			this.panelNetworkUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelNetworkUser.Anchor")));
			this.panelNetworkUser.AutoScroll = ((bool)(resources.GetObject("panelNetworkUser.AutoScroll")));
			this.panelNetworkUser.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelNetworkUser.AutoScrollMargin")));
			this.panelNetworkUser.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelNetworkUser.AutoScrollMinSize")));
			this.panelNetworkUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelNetworkUser.BackgroundImage")));
			this.panelNetworkUser.Controls.Add(this.linkLabelSearch);
			this.panelNetworkUser.Controls.Add(this.textBoxNTUser);
			this.panelNetworkUser.Controls.Add(this.labelAddNames);
			this.panelNetworkUser.Controls.Add(this.panelNetworkUserLeft);
			this.panelNetworkUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelNetworkUser.Dock")));
			this.panelNetworkUser.Enabled = ((bool)(resources.GetObject("panelNetworkUser.Enabled")));
			this.panelNetworkUser.Font = ((System.Drawing.Font)(resources.GetObject("panelNetworkUser.Font")));
			this.panelNetworkUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelNetworkUser.ImeMode")));
			this.panelNetworkUser.Location = ((System.Drawing.Point)(resources.GetObject("panelNetworkUser.Location")));
			this.panelNetworkUser.Name = "panelNetworkUser";
			this.panelNetworkUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelNetworkUser.RightToLeft")));
			this.panelNetworkUser.Size = ((System.Drawing.Size)(resources.GetObject("panelNetworkUser.Size")));
			this.panelNetworkUser.TabIndex = ((int)(resources.GetObject("panelNetworkUser.TabIndex")));
			this.panelNetworkUser.Text = resources.GetString("panelNetworkUser.Text");
			this.panelNetworkUser.Visible = ((bool)(resources.GetObject("panelNetworkUser.Visible")));
			// 
			// linkLabelSearch
			// 
			this.linkLabelSearch.AccessibleDescription = resources.GetString("linkLabelSearch.AccessibleDescription");
			this.linkLabelSearch.AccessibleName = resources.GetString("linkLabelSearch.AccessibleName");
			this.linkLabelSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelSearch.Anchor")));
			this.linkLabelSearch.AutoSize = ((bool)(resources.GetObject("linkLabelSearch.AutoSize")));
			this.linkLabelSearch.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelSearch.Dock")));
			this.linkLabelSearch.Enabled = ((bool)(resources.GetObject("linkLabelSearch.Enabled")));
			this.linkLabelSearch.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelSearch.Font")));
			this.linkLabelSearch.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelSearch.Image")));
			this.linkLabelSearch.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelSearch.ImageAlign")));
			this.linkLabelSearch.ImageIndex = ((int)(resources.GetObject("linkLabelSearch.ImageIndex")));
			this.linkLabelSearch.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelSearch.ImeMode")));
			this.linkLabelSearch.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelSearch.LinkArea")));
			this.linkLabelSearch.LinkColor = System.Drawing.Color.Black;
			this.linkLabelSearch.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelSearch.Location")));
			this.linkLabelSearch.Name = "linkLabelSearch";
			this.linkLabelSearch.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelSearch.RightToLeft")));
			this.linkLabelSearch.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelSearch.Size")));
			this.linkLabelSearch.TabIndex = ((int)(resources.GetObject("linkLabelSearch.TabIndex")));
			this.linkLabelSearch.TabStop = true;
			this.linkLabelSearch.Text = resources.GetString("linkLabelSearch.Text");
			this.linkLabelSearch.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelSearch.TextAlign")));
			this.linkLabelSearch.Visible = ((bool)(resources.GetObject("linkLabelSearch.Visible")));
			this.linkLabelSearch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSearch_LinkClicked);
			// 
			// textBoxNTUser
			// 
			this.textBoxNTUser.AccessibleDescription = resources.GetString("textBoxNTUser.AccessibleDescription");
			this.textBoxNTUser.AccessibleName = resources.GetString("textBoxNTUser.AccessibleName");
			this.textBoxNTUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxNTUser.Anchor")));
			this.textBoxNTUser.AutoScroll = ((bool)(resources.GetObject("textBoxNTUser.AutoScroll")));
			this.textBoxNTUser.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxNTUser.AutoScrollMargin")));
			this.textBoxNTUser.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxNTUser.AutoScrollMinSize")));
			this.textBoxNTUser.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxNTUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxNTUser.BackgroundImage")));
			this.textBoxNTUser.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.textBoxNTUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxNTUser.Dock")));
			this.textBoxNTUser.Enabled = ((bool)(resources.GetObject("textBoxNTUser.Enabled")));
			this.textBoxNTUser.Font = ((System.Drawing.Font)(resources.GetObject("textBoxNTUser.Font")));
			this.textBoxNTUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxNTUser.ImeMode")));
			this.textBoxNTUser.Location = ((System.Drawing.Point)(resources.GetObject("textBoxNTUser.Location")));
			this.textBoxNTUser.MaxLength = 0;
			this.textBoxNTUser.Name = "textBoxNTUser";
			this.textBoxNTUser.PasswordChar = '\0';
			this.textBoxNTUser.Regex = null;
			this.textBoxNTUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxNTUser.RightToLeft")));
			this.textBoxNTUser.Size = ((System.Drawing.Size)(resources.GetObject("textBoxNTUser.Size")));
			this.textBoxNTUser.TabIndex = ((int)(resources.GetObject("textBoxNTUser.TabIndex")));
			this.textBoxNTUser.Visible = ((bool)(resources.GetObject("textBoxNTUser.Visible")));
			this.textBoxNTUser.Enter += new System.EventHandler(this.textBoxNTUser_Enter);
			this.textBoxNTUser.TextChanged += new System.EventHandler(this.textBoxNTUser_TextChanged);
			// 
			// labelAddNames
			// 
			this.labelAddNames.AccessibleDescription = resources.GetString("labelAddNames.AccessibleDescription");
			this.labelAddNames.AccessibleName = resources.GetString("labelAddNames.AccessibleName");
			this.labelAddNames.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelAddNames.Anchor")));
			this.labelAddNames.AutoSize = ((bool)(resources.GetObject("labelAddNames.AutoSize")));
			this.labelAddNames.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelAddNames.Dock")));
			this.labelAddNames.Enabled = ((bool)(resources.GetObject("labelAddNames.Enabled")));
			this.labelAddNames.Font = ((System.Drawing.Font)(resources.GetObject("labelAddNames.Font")));
			this.labelAddNames.Image = ((System.Drawing.Image)(resources.GetObject("labelAddNames.Image")));
			this.labelAddNames.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAddNames.ImageAlign")));
			this.labelAddNames.ImageIndex = ((int)(resources.GetObject("labelAddNames.ImageIndex")));
			this.labelAddNames.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelAddNames.ImeMode")));
			this.labelAddNames.Location = ((System.Drawing.Point)(resources.GetObject("labelAddNames.Location")));
			this.labelAddNames.Name = "labelAddNames";
			this.labelAddNames.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelAddNames.RightToLeft")));
			this.labelAddNames.Size = ((System.Drawing.Size)(resources.GetObject("labelAddNames.Size")));
			this.labelAddNames.TabIndex = ((int)(resources.GetObject("labelAddNames.TabIndex")));
			this.labelAddNames.Text = resources.GetString("labelAddNames.Text");
			this.labelAddNames.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAddNames.TextAlign")));
			this.labelAddNames.Visible = ((bool)(resources.GetObject("labelAddNames.Visible")));
			// 
			// panelNetworkUserLeft
			// 
			this.panelNetworkUserLeft.AccessibleDescription = resources.GetString("panelNetworkUserLeft.AccessibleDescription");
			this.panelNetworkUserLeft.AccessibleName = resources.GetString("panelNetworkUserLeft.AccessibleName");
			this.panelNetworkUserLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelNetworkUserLeft.Anchor")));
			this.panelNetworkUserLeft.AutoScroll = ((bool)(resources.GetObject("panelNetworkUserLeft.AutoScroll")));
			this.panelNetworkUserLeft.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelNetworkUserLeft.AutoScrollMargin")));
			this.panelNetworkUserLeft.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelNetworkUserLeft.AutoScrollMinSize")));
			this.panelNetworkUserLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelNetworkUserLeft.BackgroundImage")));
			this.panelNetworkUserLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelNetworkUserLeft.Dock")));
			this.panelNetworkUserLeft.Enabled = ((bool)(resources.GetObject("panelNetworkUserLeft.Enabled")));
			this.panelNetworkUserLeft.Font = ((System.Drawing.Font)(resources.GetObject("panelNetworkUserLeft.Font")));
			this.panelNetworkUserLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelNetworkUserLeft.ImeMode")));
			this.panelNetworkUserLeft.Location = ((System.Drawing.Point)(resources.GetObject("panelNetworkUserLeft.Location")));
			this.panelNetworkUserLeft.Name = "panelNetworkUserLeft";
			this.panelNetworkUserLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelNetworkUserLeft.RightToLeft")));
			this.panelNetworkUserLeft.Size = ((System.Drawing.Size)(resources.GetObject("panelNetworkUserLeft.Size")));
			this.panelNetworkUserLeft.TabIndex = ((int)(resources.GetObject("panelNetworkUserLeft.TabIndex")));
			this.panelNetworkUserLeft.Text = resources.GetString("panelNetworkUserLeft.Text");
			this.panelNetworkUserLeft.Visible = ((bool)(resources.GetObject("panelNetworkUserLeft.Visible")));
			// 
			// radioButtonNetworkUser
			// 
			this.radioButtonNetworkUser.AccessibleDescription = resources.GetString("radioButtonNetworkUser.AccessibleDescription");
			this.radioButtonNetworkUser.AccessibleName = resources.GetString("radioButtonNetworkUser.AccessibleName");
			this.radioButtonNetworkUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonNetworkUser.Anchor")));
			this.radioButtonNetworkUser.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonNetworkUser.Appearance")));
			this.radioButtonNetworkUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonNetworkUser.BackgroundImage")));
			this.radioButtonNetworkUser.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonNetworkUser.CheckAlign")));
			this.radioButtonNetworkUser.Checked = true;
			this.radioButtonNetworkUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonNetworkUser.Dock")));
			this.radioButtonNetworkUser.Enabled = ((bool)(resources.GetObject("radioButtonNetworkUser.Enabled")));
			this.radioButtonNetworkUser.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonNetworkUser.FlatStyle")));
			this.radioButtonNetworkUser.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonNetworkUser.Font")));
			this.radioButtonNetworkUser.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonNetworkUser.Image")));
			this.radioButtonNetworkUser.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonNetworkUser.ImageAlign")));
			this.radioButtonNetworkUser.ImageIndex = ((int)(resources.GetObject("radioButtonNetworkUser.ImageIndex")));
			this.radioButtonNetworkUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonNetworkUser.ImeMode")));
			this.radioButtonNetworkUser.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonNetworkUser.Location")));
			this.radioButtonNetworkUser.Name = "radioButtonNetworkUser";
			this.radioButtonNetworkUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonNetworkUser.RightToLeft")));
			this.radioButtonNetworkUser.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonNetworkUser.Size")));
			this.radioButtonNetworkUser.TabIndex = ((int)(resources.GetObject("radioButtonNetworkUser.TabIndex")));
			this.radioButtonNetworkUser.TabStop = true;
			this.radioButtonNetworkUser.Text = resources.GetString("radioButtonNetworkUser.Text");
			this.radioButtonNetworkUser.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonNetworkUser.TextAlign")));
			this.radioButtonNetworkUser.Visible = ((bool)(resources.GetObject("radioButtonNetworkUser.Visible")));
			this.radioButtonNetworkUser.CheckedChanged += new System.EventHandler(this.radioButtonNetworkUser_CheckedChanged);
			// 
			// panelNetworkGroup
			// 
			this.panelNetworkGroup.AccessibleDescription = resources.GetString("panelNetworkGroup.AccessibleDescription");
			this.panelNetworkGroup.AccessibleName = resources.GetString("panelNetworkGroup.AccessibleName");
			this.panelNetworkGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelNetworkGroup.Anchor")));
			this.panelNetworkGroup.AutoScroll = ((bool)(resources.GetObject("panelNetworkGroup.AutoScroll")));
			this.panelNetworkGroup.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelNetworkGroup.AutoScrollMargin")));
			this.panelNetworkGroup.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelNetworkGroup.AutoScrollMinSize")));
			this.panelNetworkGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelNetworkGroup.BackgroundImage")));
			this.panelNetworkGroup.Controls.Add(this.linkLabelSearchGroup);
			this.panelNetworkGroup.Controls.Add(this.textBoxNTGroup);
			this.panelNetworkGroup.Controls.Add(this.labelAddNamesGroup);
			this.panelNetworkGroup.Controls.Add(this.panelNetworkGroupLeft);
			this.panelNetworkGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelNetworkGroup.Dock")));
			this.panelNetworkGroup.Enabled = ((bool)(resources.GetObject("panelNetworkGroup.Enabled")));
			this.panelNetworkGroup.Font = ((System.Drawing.Font)(resources.GetObject("panelNetworkGroup.Font")));
			this.panelNetworkGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelNetworkGroup.ImeMode")));
			this.panelNetworkGroup.Location = ((System.Drawing.Point)(resources.GetObject("panelNetworkGroup.Location")));
			this.panelNetworkGroup.Name = "panelNetworkGroup";
			this.panelNetworkGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelNetworkGroup.RightToLeft")));
			this.panelNetworkGroup.Size = ((System.Drawing.Size)(resources.GetObject("panelNetworkGroup.Size")));
			this.panelNetworkGroup.TabIndex = ((int)(resources.GetObject("panelNetworkGroup.TabIndex")));
			this.panelNetworkGroup.Text = resources.GetString("panelNetworkGroup.Text");
			this.panelNetworkGroup.Visible = ((bool)(resources.GetObject("panelNetworkGroup.Visible")));
			// 
			// linkLabelSearchGroup
			// 
			this.linkLabelSearchGroup.AccessibleDescription = resources.GetString("linkLabelSearchGroup.AccessibleDescription");
			this.linkLabelSearchGroup.AccessibleName = resources.GetString("linkLabelSearchGroup.AccessibleName");
			this.linkLabelSearchGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelSearchGroup.Anchor")));
			this.linkLabelSearchGroup.AutoSize = ((bool)(resources.GetObject("linkLabelSearchGroup.AutoSize")));
			this.linkLabelSearchGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelSearchGroup.Dock")));
			this.linkLabelSearchGroup.Enabled = ((bool)(resources.GetObject("linkLabelSearchGroup.Enabled")));
			this.linkLabelSearchGroup.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelSearchGroup.Font")));
			this.linkLabelSearchGroup.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelSearchGroup.Image")));
			this.linkLabelSearchGroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelSearchGroup.ImageAlign")));
			this.linkLabelSearchGroup.ImageIndex = ((int)(resources.GetObject("linkLabelSearchGroup.ImageIndex")));
			this.linkLabelSearchGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelSearchGroup.ImeMode")));
			this.linkLabelSearchGroup.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelSearchGroup.LinkArea")));
			this.linkLabelSearchGroup.LinkColor = System.Drawing.Color.Black;
			this.linkLabelSearchGroup.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelSearchGroup.Location")));
			this.linkLabelSearchGroup.Name = "linkLabelSearchGroup";
			this.linkLabelSearchGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelSearchGroup.RightToLeft")));
			this.linkLabelSearchGroup.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelSearchGroup.Size")));
			this.linkLabelSearchGroup.TabIndex = ((int)(resources.GetObject("linkLabelSearchGroup.TabIndex")));
			this.linkLabelSearchGroup.TabStop = true;
			this.linkLabelSearchGroup.Text = resources.GetString("linkLabelSearchGroup.Text");
			this.linkLabelSearchGroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelSearchGroup.TextAlign")));
			this.linkLabelSearchGroup.Visible = ((bool)(resources.GetObject("linkLabelSearchGroup.Visible")));
			this.linkLabelSearchGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSearchGroup_LinkClicked);
			// 
			// textBoxNTGroup
			// 
			this.textBoxNTGroup.AccessibleDescription = resources.GetString("textBoxNTGroup.AccessibleDescription");
			this.textBoxNTGroup.AccessibleName = resources.GetString("textBoxNTGroup.AccessibleName");
			this.textBoxNTGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxNTGroup.Anchor")));
			this.textBoxNTGroup.AutoScroll = ((bool)(resources.GetObject("textBoxNTGroup.AutoScroll")));
			this.textBoxNTGroup.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxNTGroup.AutoScrollMargin")));
			this.textBoxNTGroup.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxNTGroup.AutoScrollMinSize")));
			this.textBoxNTGroup.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxNTGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxNTGroup.BackgroundImage")));
			this.textBoxNTGroup.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.textBoxNTGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxNTGroup.Dock")));
			this.textBoxNTGroup.Enabled = ((bool)(resources.GetObject("textBoxNTGroup.Enabled")));
			this.textBoxNTGroup.Font = ((System.Drawing.Font)(resources.GetObject("textBoxNTGroup.Font")));
			this.textBoxNTGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxNTGroup.ImeMode")));
			this.textBoxNTGroup.Location = ((System.Drawing.Point)(resources.GetObject("textBoxNTGroup.Location")));
			this.textBoxNTGroup.MaxLength = 0;
			this.textBoxNTGroup.Name = "textBoxNTGroup";
			this.textBoxNTGroup.PasswordChar = '\0';
			this.textBoxNTGroup.Regex = null;
			this.textBoxNTGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxNTGroup.RightToLeft")));
			this.textBoxNTGroup.Size = ((System.Drawing.Size)(resources.GetObject("textBoxNTGroup.Size")));
			this.textBoxNTGroup.TabIndex = ((int)(resources.GetObject("textBoxNTGroup.TabIndex")));
			this.textBoxNTGroup.Visible = ((bool)(resources.GetObject("textBoxNTGroup.Visible")));
			this.textBoxNTGroup.Enter += new System.EventHandler(this.textBoxNTGroup_Enter);
			this.textBoxNTGroup.TextChanged += new System.EventHandler(this.textBoxNTGroup_TextChanged);
			// 
			// labelAddNamesGroup
			// 
			this.labelAddNamesGroup.AccessibleDescription = resources.GetString("labelAddNamesGroup.AccessibleDescription");
			this.labelAddNamesGroup.AccessibleName = resources.GetString("labelAddNamesGroup.AccessibleName");
			this.labelAddNamesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelAddNamesGroup.Anchor")));
			this.labelAddNamesGroup.AutoSize = ((bool)(resources.GetObject("labelAddNamesGroup.AutoSize")));
			this.labelAddNamesGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelAddNamesGroup.Dock")));
			this.labelAddNamesGroup.Enabled = ((bool)(resources.GetObject("labelAddNamesGroup.Enabled")));
			this.labelAddNamesGroup.Font = ((System.Drawing.Font)(resources.GetObject("labelAddNamesGroup.Font")));
			this.labelAddNamesGroup.Image = ((System.Drawing.Image)(resources.GetObject("labelAddNamesGroup.Image")));
			this.labelAddNamesGroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAddNamesGroup.ImageAlign")));
			this.labelAddNamesGroup.ImageIndex = ((int)(resources.GetObject("labelAddNamesGroup.ImageIndex")));
			this.labelAddNamesGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelAddNamesGroup.ImeMode")));
			this.labelAddNamesGroup.Location = ((System.Drawing.Point)(resources.GetObject("labelAddNamesGroup.Location")));
			this.labelAddNamesGroup.Name = "labelAddNamesGroup";
			this.labelAddNamesGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelAddNamesGroup.RightToLeft")));
			this.labelAddNamesGroup.Size = ((System.Drawing.Size)(resources.GetObject("labelAddNamesGroup.Size")));
			this.labelAddNamesGroup.TabIndex = ((int)(resources.GetObject("labelAddNamesGroup.TabIndex")));
			this.labelAddNamesGroup.Text = resources.GetString("labelAddNamesGroup.Text");
			this.labelAddNamesGroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAddNamesGroup.TextAlign")));
			this.labelAddNamesGroup.Visible = ((bool)(resources.GetObject("labelAddNamesGroup.Visible")));
			// 
			// panelNetworkGroupLeft
			// 
			this.panelNetworkGroupLeft.AccessibleDescription = resources.GetString("panelNetworkGroupLeft.AccessibleDescription");
			this.panelNetworkGroupLeft.AccessibleName = resources.GetString("panelNetworkGroupLeft.AccessibleName");
			this.panelNetworkGroupLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelNetworkGroupLeft.Anchor")));
			this.panelNetworkGroupLeft.AutoScroll = ((bool)(resources.GetObject("panelNetworkGroupLeft.AutoScroll")));
			this.panelNetworkGroupLeft.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelNetworkGroupLeft.AutoScrollMargin")));
			this.panelNetworkGroupLeft.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelNetworkGroupLeft.AutoScrollMinSize")));
			this.panelNetworkGroupLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelNetworkGroupLeft.BackgroundImage")));
			this.panelNetworkGroupLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelNetworkGroupLeft.Dock")));
			this.panelNetworkGroupLeft.Enabled = ((bool)(resources.GetObject("panelNetworkGroupLeft.Enabled")));
			this.panelNetworkGroupLeft.Font = ((System.Drawing.Font)(resources.GetObject("panelNetworkGroupLeft.Font")));
			this.panelNetworkGroupLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelNetworkGroupLeft.ImeMode")));
			this.panelNetworkGroupLeft.Location = ((System.Drawing.Point)(resources.GetObject("panelNetworkGroupLeft.Location")));
			this.panelNetworkGroupLeft.Name = "panelNetworkGroupLeft";
			this.panelNetworkGroupLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelNetworkGroupLeft.RightToLeft")));
			this.panelNetworkGroupLeft.Size = ((System.Drawing.Size)(resources.GetObject("panelNetworkGroupLeft.Size")));
			this.panelNetworkGroupLeft.TabIndex = ((int)(resources.GetObject("panelNetworkGroupLeft.TabIndex")));
			this.panelNetworkGroupLeft.Text = resources.GetString("panelNetworkGroupLeft.Text");
			this.panelNetworkGroupLeft.Visible = ((bool)(resources.GetObject("panelNetworkGroupLeft.Visible")));
			// 
			// radioButtonNetworkGroup
			// 
			this.radioButtonNetworkGroup.AccessibleDescription = resources.GetString("radioButtonNetworkGroup.AccessibleDescription");
			this.radioButtonNetworkGroup.AccessibleName = resources.GetString("radioButtonNetworkGroup.AccessibleName");
			this.radioButtonNetworkGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonNetworkGroup.Anchor")));
			this.radioButtonNetworkGroup.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonNetworkGroup.Appearance")));
			this.radioButtonNetworkGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonNetworkGroup.BackgroundImage")));
			this.radioButtonNetworkGroup.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonNetworkGroup.CheckAlign")));
			this.radioButtonNetworkGroup.Checked = false;
			this.radioButtonNetworkGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonNetworkGroup.Dock")));
			this.radioButtonNetworkGroup.Enabled = ((bool)(resources.GetObject("radioButtonNetworkGroup.Enabled")));
			this.radioButtonNetworkGroup.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonNetworkGroup.FlatStyle")));
			this.radioButtonNetworkGroup.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonNetworkGroup.Font")));
			this.radioButtonNetworkGroup.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonNetworkGroup.Image")));
			this.radioButtonNetworkGroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonNetworkGroup.ImageAlign")));
			this.radioButtonNetworkGroup.ImageIndex = ((int)(resources.GetObject("radioButtonNetworkGroup.ImageIndex")));
			this.radioButtonNetworkGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonNetworkGroup.ImeMode")));
			this.radioButtonNetworkGroup.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonNetworkGroup.Location")));
			this.radioButtonNetworkGroup.Name = "radioButtonNetworkGroup";
			this.radioButtonNetworkGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonNetworkGroup.RightToLeft")));
			this.radioButtonNetworkGroup.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonNetworkGroup.Size")));
			this.radioButtonNetworkGroup.TabIndex = ((int)(resources.GetObject("radioButtonNetworkGroup.TabIndex")));
			this.radioButtonNetworkGroup.TabStop = true;
			this.radioButtonNetworkGroup.Text = resources.GetString("radioButtonNetworkGroup.Text");
			this.radioButtonNetworkGroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonNetworkGroup.TextAlign")));
			this.radioButtonNetworkGroup.Visible = ((bool)(resources.GetObject("radioButtonNetworkGroup.Visible")));
			this.radioButtonNetworkGroup.CheckedChanged += new System.EventHandler(this.radioButtonNetworkGroup_CheckedChanged);
			// 
			// labelUsers
			// 
			this.labelUsers.AccessibleDescription = resources.GetString("labelUsers.AccessibleDescription");
			this.labelUsers.AccessibleName = resources.GetString("labelUsers.AccessibleName");
			this.labelUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelUsers.Anchor")));
			this.labelUsers.AutoSize = ((bool)(resources.GetObject("labelUsers.AutoSize")));
			this.labelUsers.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelUsers.Dock")));
			this.labelUsers.Enabled = ((bool)(resources.GetObject("labelUsers.Enabled")));
			this.labelUsers.Font = ((System.Drawing.Font)(resources.GetObject("labelUsers.Font")));
			this.labelUsers.Image = ((System.Drawing.Image)(resources.GetObject("labelUsers.Image")));
			this.labelUsers.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUsers.ImageAlign")));
			this.labelUsers.ImageIndex = ((int)(resources.GetObject("labelUsers.ImageIndex")));
			this.labelUsers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelUsers.ImeMode")));
			this.labelUsers.Location = ((System.Drawing.Point)(resources.GetObject("labelUsers.Location")));
			this.labelUsers.Name = "labelUsers";
			this.labelUsers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelUsers.RightToLeft")));
			this.labelUsers.Size = ((System.Drawing.Size)(resources.GetObject("labelUsers.Size")));
			this.labelUsers.TabIndex = ((int)(resources.GetObject("labelUsers.TabIndex")));
			this.labelUsers.Text = resources.GetString("labelUsers.Text");
			this.labelUsers.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUsers.TextAlign")));
			this.labelUsers.Visible = ((bool)(resources.GetObject("labelUsers.Visible")));
			// 
			// imageListLocation
			// 
			this.imageListLocation.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListLocation.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageListLocation.ImageSize")));
			this.imageListLocation.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLocation.ImageStream")));
			this.imageListLocation.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageListUser
			// 
			this.imageListUser.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListUser.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageListUser.ImageSize")));
			this.imageListUser.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListUser.ImageStream")));
			this.imageListUser.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// StepUser
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			Caption = resources.GetString("$this.Caption");
			this.Controls.Add(this.panelWorkspace);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "StepUser";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.panelWorkspace.ResumeLayout(false);
			this.panelLocalSystem.ResumeLayout(false);
			this.panelNetworkUser.ResumeLayout(false);
			this.panelNetworkGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public String WorkgroupName
		{
			set { this.workgroupName = value; }
		}

		protected override void OnEnter()
		{
			// labelUsersFormat holds the designer text, captured in the constructor, so the label
			// can be formatted again on every entry.
			labelUsers.Text = String.Format(labelUsersFormat, workgroupName);

			if(ntAccount != null)
			{
				isTextChangedInCode = true;
				textBoxNTUser.Text = ntAccount;
			}
		}

		/// <summary>
		/// The getter reads the box of the checked option. The setter only stores the value; it
		/// reaches the user box on the next OnEnter.
		/// </summary>
		public string NTAccount
		{ 
			get 
			{ 
				if(radioButtonNetworkUser.Checked)
				{
					return textBoxNTUser.Text; 
				}
				else if(radioButtonNetworkGroup.Checked)
				{
					return textBoxNTGroup.Text; 
				}
				else
				{
					return textBoxMandatoryLocalSystem.Text; 
				}
			} 
			set { ntAccount = value; } 
		}

		public void SearchUser()
		{
			ObjectPickerWrapper picker = new ObjectPickerWrapper();

			ADObject[] stuff =
				picker.ShowObjectPicker(Handle);

			if(stuff != null && stuff.Length > 0)
			{
				isTextChangedInCode = true;

				String name = stuff[0].Name;

				if (stuff[0].UPN.ToUpper().StartsWith("WINNT://"))
				{
					textBoxNTUser.Text = name;
				}
				else
				{
					String domain = 0 < stuff[0].Domain.Length ? stuff[0].Domain : LoggedUser.GetInstance().UserDomain;
					textBoxNTUser.Text = domain + @"\" + name;
				}
			}
		}

		/// <summary>
		/// Same steps as SearchUser, but with the group picker and the group box.
		/// </summary>
		public void SearchGroup()
		{
			ObjectPickerWrapper picker = new ObjectPickerWrapper();

			ADObject[] stuff =
				picker.ShowObjectPickerForNTGroups(Handle);

			if(stuff != null && stuff.Length > 0)
			{
				isTextChangedInCode = true;
				
				String name = stuff[0].Name;

				if(stuff[0].UPN.ToUpper().StartsWith("WINNT://"))
				{
					textBoxNTGroup.Text = name;
				}
				else
				{	
					String domain = 0 < stuff[0].Domain.Length ? stuff[0].Domain : LoggedUser.GetInstance().UserDomain;
					textBoxNTGroup.Text = domain + @"\" + name;
				}
			}
		}

		#endregion

		private void linkLabelSearch_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			SearchUser();
		}

		private void radioButtonNetworkUser_CheckedChanged(object sender, System.EventArgs e)
		{
			SetPanelsState();
		}

		private void linkLabelSearchGroup_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			SearchGroup();
		}

		private void radioButtonNetworkGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			SetPanelsState();
		}

		/// <summary>
		/// The local-system button has no handler of its own. Checking it unchecks one of the other
		/// two buttons, whose handler then refreshes all three panels.
		/// </summary>
		private void SetPanelsState()
		{
			panelNetworkUser.Enabled = radioButtonNetworkUser.Checked;
			panelNetworkGroup.Enabled = radioButtonNetworkGroup.Checked;
			panelLocalSystem.Enabled = radioButtonLocalSystem.Checked;
		}

		public bool IsNetworkUser
		{
			get { return this.radioButtonNetworkUser.Checked; }
		}

		public bool IsNetworkGroup
		{
			get { return this.radioButtonNetworkGroup.Checked; }
		}

		private void textBoxNTUser_Enter(object sender, System.EventArgs e)
		{
			// Entering an empty box opens the picker at once.
			if(textBoxNTUser.Text.Length == 0)
			{
				SearchUser();
			}
		}

		private void textBoxNTUser_TextChanged(object sender, System.EventArgs e)
		{
			// Text that code did not set is cleared and the picker opens. The flag is raised
			// first, so the TextChanged raised by clearing the box passes through instead of
			// opening the picker again.
			if(!isTextChangedInCode)
			{
				isTextChangedInCode = true;

				textBoxNTUser.Text = "";
				
				SearchUser();
			}

			// Lowered on every pass, so the user's next keystroke is caught.
			isTextChangedInCode = false;
		}

		private void textBoxNTGroup_Enter(object sender, System.EventArgs e)
		{
			if(textBoxNTGroup.Text.Length == 0)
			{
				SearchGroup();
			}
		}

		private void textBoxNTGroup_TextChanged(object sender, System.EventArgs e)
		{
			// Same guard as the user box, for the group box and its picker.
			if(!isTextChangedInCode)
			{
				isTextChangedInCode = true;

				textBoxNTGroup.Text = "";
				
				SearchGroup();
			}

			isTextChangedInCode = false;
		}
	}
}
