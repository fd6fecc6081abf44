/*
 * Collects a new profile's code, description, type (generic, NT group or LDAP group), default
 * language and security level, and creates the profile in the profile collection passed to
 * OnAction. The constructor restores saved choices. OnSelectItem fills the user list and sets
 * which security levels can be picked, based on the UMAPI instance's CountSecurityLevel. The
 * shared radio handler shows the controls that suit the chosen type. Check rewrites the code into
 * its validated form before the base check runs. OnAction creates the profile, links group members
 * as virtual users and writes an audit entry for each step, using the ble field that OnSelectItem
 * sets.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using fenvatec.Controls;
using fenvatec.UserAssistanceWindows;
using Util;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Ventana de creación de un perfil nuevo
	/// </summary>
	public class frmActionWindowUMAPIAddProfile : fenvatec.ActionWindow.frmActionWindow
	{
		private System.ComponentModel.Container components;
		/// <summary>
		/// Set by OnSelectItem and read by OnAction to find or create group members, so it stays
		/// null until OnSelectItem has run.
		/// </summary>
		private MibeVio.UMAPI.BLEUMAPI ble;

		private System.Windows.Forms.Panel panelCaptions;
        private System.Windows.Forms.Label labelCode;
        private System.Windows.Forms.Panel panelControls;
        private System.Windows.Forms.Panel panelProfileCode;
        private fenvatec.Controls.TextBoxMandatory textBoxCode;
		private System.Windows.Forms.LinkLabel linkLabelSearchNTGroup;
		protected System.Windows.Forms.Label labelDefaultLanguage;
         protected fenvatec.Controls.ComboBoxLang comboBoxLang;
		protected System.Windows.Forms.Panel panelSecurityLevel;
        private System.Windows.Forms.RadioButton radioButtonSecurityLevelUser;
        private System.Windows.Forms.RadioButton radioButtonSecurityLevelAdmin2;
        private System.Windows.Forms.RadioButton radioButtonSecurityLevelAdmin1;
		private System.Windows.Forms.ListView listViewUsers;
        private System.Windows.Forms.ColumnHeader listColumnHeaderName;
        private System.Windows.Forms.Panel panelAtopList;
        private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelUsers;
		private System.Windows.Forms.Label labelDescription;
        protected System.Windows.Forms.Label labelSecurityLevel;
        private System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.RadioButton radioButtonGenericProfile;
        private System.Windows.Forms.RadioButton radioButtonLDAPGroup;
        private System.Windows.Forms.RadioButton radioButtonNTGroup;
		protected System.Windows.Forms.Label labelProfileType;
		/// <summary>
		/// Maps each listed user's name to its list item; rebuilt on every OnSelectItem call, and a
		/// repeated name keeps only the last item.
		/// </summary>
		private System.Collections.Hashtable htUsers;

		public frmActionWindowUMAPIAddProfile()
		{
			// Must come first: the language combo and the radio buttons loaded below are only
			// created inside InitializeComponent.
			InitializeComponent();

           	// Traduir
			comboBoxLang.LoadLangs(MibeVio.UMAPI.BLEItemUMAPIUser.AvailableLangs);

			// restore user options
			fenvatec.UserPreferences preferences = new UserPreferences();
			// The three type radios restored here are written back only at the end of an OnAction
			// that throws nothing, and the language only on the group branch.
			preferences.Load( comboBoxLang );
			preferences.Load(radioButtonGenericProfile);
			preferences.Load(radioButtonLDAPGroup);
			preferences.Load(radioButtonNTGroup);
		}

		/// <summary>
		/// Releases the designer's component container when disposing, then lets the base form
		/// release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIAddProfile));
            this.panelCaptions = new System.Windows.Forms.Panel();
            this.labelUsers = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelSecurityLevel = new System.Windows.Forms.Label();
            this.labelDefaultLanguage = new System.Windows.Forms.Label();
            this.labelProfileType = new System.Windows.Forms.Label();
            this.labelCode = new System.Windows.Forms.Label();
            this.panelControls = new System.Windows.Forms.Panel();
            this.listViewUsers = new System.Windows.Forms.ListView();
            this.listColumnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.panelAtopList = new System.Windows.Forms.Panel();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.panelSecurityLevel = new System.Windows.Forms.Panel();
            this.radioButtonSecurityLevelUser = new System.Windows.Forms.RadioButton();
            this.radioButtonSecurityLevelAdmin2 = new System.Windows.Forms.RadioButton();
            this.radioButtonSecurityLevelAdmin1 = new System.Windows.Forms.RadioButton();
            this.comboBoxLang = new fenvatec.Controls.ComboBoxLang();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonGenericProfile = new System.Windows.Forms.RadioButton();
            this.radioButtonLDAPGroup = new System.Windows.Forms.RadioButton();
            this.radioButtonNTGroup = new System.Windows.Forms.RadioButton();
            this.panelProfileCode = new System.Windows.Forms.Panel();
            this.linkLabelSearchNTGroup = new System.Windows.Forms.LinkLabel();
            this.textBoxCode = new fenvatec.Controls.TextBoxMandatory();
            this.clientSpace.SuspendLayout();
            this.panelCaptions.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.panelSecurityLevel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelProfileCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeftMargin
            // 
            resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
            // 
            // labelCancel
            // 
            resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
            // 
            // labelApply
            // 
            resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
            // 
            // labelOK
            // 
            resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
            // 
            // clientSpace
            // 
            this.clientSpace.Controls.Add(this.panelControls);
            this.clientSpace.Controls.Add(this.panelCaptions);
            resources.ApplyResources(this.clientSpace, "clientSpace");
            // 
            // panelCaptions
            // 
            this.panelCaptions.Controls.Add(this.labelUsers);
            this.panelCaptions.Controls.Add(this.labelDescription);
            this.panelCaptions.Controls.Add(this.labelSecurityLevel);
            this.panelCaptions.Controls.Add(this.labelDefaultLanguage);
            this.panelCaptions.Controls.Add(this.labelProfileType);
            this.panelCaptions.Controls.Add(this.labelCode);
            resources.ApplyResources(this.panelCaptions, "panelCaptions");
            this.panelCaptions.Name = "panelCaptions";
            // 
            // labelUsers
            // 
            resources.ApplyResources(this.labelUsers, "labelUsers");
            this.labelUsers.Name = "labelUsers";
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // labelSecurityLevel
            // 
            resources.ApplyResources(this.labelSecurityLevel, "labelSecurityLevel");
            this.labelSecurityLevel.Name = "labelSecurityLevel";
            // 
            // labelDefaultLanguage
            // 
            resources.ApplyResources(this.labelDefaultLanguage, "labelDefaultLanguage");
            this.labelDefaultLanguage.Name = "labelDefaultLanguage";
            // 
            // labelProfileType
            // 
            resources.ApplyResources(this.labelProfileType, "labelProfileType");
            this.labelProfileType.Name = "labelProfileType";
            // 
            // labelCode
            // 
            resources.ApplyResources(this.labelCode, "labelCode");
            this.labelCode.Name = "labelCode";
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.listViewUsers);
            this.panelControls.Controls.Add(this.panelAtopList);
            this.panelControls.Controls.Add(this.textBoxDescription);
            this.panelControls.Controls.Add(this.panelSecurityLevel);
            this.panelControls.Controls.Add(this.comboBoxLang);
            this.panelControls.Controls.Add(this.panel1);
            this.panelControls.Controls.Add(this.panelProfileCode);
            resources.ApplyResources(this.panelControls, "panelControls");
            this.panelControls.Name = "panelControls";
            // 
            // listViewUsers
            // 
            this.listViewUsers.BackColor = System.Drawing.SystemColors.Window;
            this.listViewUsers.CheckBoxes = true;
            this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.listColumnHeaderName});
            resources.ApplyResources(this.listViewUsers, "listViewUsers");
            this.listViewUsers.FullRowSelect = true;
            this.listViewUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewUsers.Name = "listViewUsers";
            this.listViewUsers.UseCompatibleStateImageBehavior = false;
            this.listViewUsers.View = System.Windows.Forms.View.Details;
            // 
            // listColumnHeaderName
            // 
            resources.ApplyResources(this.listColumnHeaderName, "listColumnHeaderName");
            // 
            // panelAtopList
            // 
            resources.ApplyResources(this.panelAtopList, "panelAtopList");
            this.panelAtopList.Name = "panelAtopList";
            // 
            // textBoxDescription
            // 
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.Name = "textBoxDescription";
            // 
            // panelSecurityLevel
            // 
            this.panelSecurityLevel.Controls.Add(this.radioButtonSecurityLevelUser);
            this.panelSecurityLevel.Controls.Add(this.radioButtonSecurityLevelAdmin2);
            this.panelSecurityLevel.Controls.Add(this.radioButtonSecurityLevelAdmin1);
            resources.ApplyResources(this.panelSecurityLevel, "panelSecurityLevel");
            this.panelSecurityLevel.Name = "panelSecurityLevel";
            // 
            // radioButtonSecurityLevelUser
            // 
            this.radioButtonSecurityLevelUser.Checked = true;
            resources.ApplyResources(this.radioButtonSecurityLevelUser, "radioButtonSecurityLevelUser");
            this.radioButtonSecurityLevelUser.Name = "radioButtonSecurityLevelUser";
            this.radioButtonSecurityLevelUser.TabStop = true;
            // 
            // radioButtonSecurityLevelAdmin2
            // 
            resources.ApplyResources(this.radioButtonSecurityLevelAdmin2, "radioButtonSecurityLevelAdmin2");
            this.radioButtonSecurityLevelAdmin2.Name = "radioButtonSecurityLevelAdmin2";
            // 
            // radioButtonSecurityLevelAdmin1
            // 
            resources.ApplyResources(this.radioButtonSecurityLevelAdmin1, "radioButtonSecurityLevelAdmin1");
            this.radioButtonSecurityLevelAdmin1.Name = "radioButtonSecurityLevelAdmin1";
            // 
            // comboBoxLang
            // 
            resources.ApplyResources(this.comboBoxLang, "comboBoxLang");
            this.comboBoxLang.Lang = 0;
            this.comboBoxLang.Langs = null;
            this.comboBoxLang.Name = "comboBoxLang";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonGenericProfile);
            this.panel1.Controls.Add(this.radioButtonLDAPGroup);
            this.panel1.Controls.Add(this.radioButtonNTGroup);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // radioButtonGenericProfile
            // 
            this.radioButtonGenericProfile.Checked = true;
            resources.ApplyResources(this.radioButtonGenericProfile, "radioButtonGenericProfile");
            this.radioButtonGenericProfile.Name = "radioButtonGenericProfile";
            this.radioButtonGenericProfile.TabStop = true;
            this.radioButtonGenericProfile.CheckedChanged += new System.EventHandler(this.radioButtonGenericProfile_CheckedChanged);
            // 
            // radioButtonLDAPGroup
            // 
            resources.ApplyResources(this.radioButtonLDAPGroup, "radioButtonLDAPGroup");
            this.radioButtonLDAPGroup.Name = "radioButtonLDAPGroup";
            this.radioButtonLDAPGroup.CheckedChanged += new System.EventHandler(this.radioButtonGenericProfile_CheckedChanged);
            // 
            // radioButtonNTGroup
            // 
            resources.ApplyResources(this.radioButtonNTGroup, "radioButtonNTGroup");
            this.radioButtonNTGroup.Name = "radioButtonNTGroup";
            this.radioButtonNTGroup.CheckedChanged += new System.EventHandler(this.radioButtonGenericProfile_CheckedChanged);
            // 
            // panelProfileCode
            // 
            this.panelProfileCode.Controls.Add(this.linkLabelSearchNTGroup);
            this.panelProfileCode.Controls.Add(this.textBoxCode);
            resources.ApplyResources(this.panelProfileCode, "panelProfileCode");
            this.panelProfileCode.Name = "panelProfileCode";
            // 
            // linkLabelSearchNTGroup
            // 
            resources.ApplyResources(this.linkLabelSearchNTGroup, "linkLabelSearchNTGroup");
            this.linkLabelSearchNTGroup.LinkColor = System.Drawing.Color.Black;
            this.linkLabelSearchNTGroup.Name = "linkLabelSearchNTGroup";
            this.linkLabelSearchNTGroup.TabStop = true;
            this.linkLabelSearchNTGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSearchNTGroup_LinkClicked);
            // 
            // textBoxCode
            // 
            resources.ApplyResources(this.textBoxCode, "textBoxCode");
            this.textBoxCode.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxCode.MaxLength = 0;
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.PasswordChar = '\0';
            this.textBoxCode.Regex = null;
            this.textBoxCode.TextChanged += new System.EventHandler(this.textBoxCode_TextChanged);
            // 
            // frmActionWindowUMAPIAddProfile
            // 
            resources.ApplyResources(this, "$this");
            this.CausesValidation = false;
            this.Name = "frmActionWindowUMAPIAddProfile";
            this.clientSpace.ResumeLayout(false);
            this.panelCaptions.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.panelControls.PerformLayout();
            this.panelSecurityLevel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelProfileCode.ResumeLayout(false);
            this.panelProfileCode.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion // Designer generated code

		/// <summary>
		/// The Tags keep the labels' original texts so the radio handler can swap them from a fixed
		/// source; Lang is set to 9 first and the saved preference is then loaded over it.
		/// </summary>
		protected override void OnSelectItem(MibeVio.Types.IBLEItem item)
		{			
            // Label size workaround 
            labelDefaultLanguage.Tag = labelDefaultLanguage.Text;
            labelSecurityLevel.Tag = labelSecurityLevel.Text;
			comboBoxLang.Lang = 9;
			new UserPreferences().Load(comboBoxLang);

			// Throws InvalidCastException if the selected item is not a profile collection.
			MibeVio.UMAPI.BLEItemUMAPIProfiles coll = (MibeVio.UMAPI.BLEItemUMAPIProfiles) item;

			ble = MibeVio.UMAPI.BLEUMAPI.GetInstance();

            // Usuaris per associar al perfil
			this.htUsers = new Hashtable();
			// Only at ADMIN_GROUP level is the list filled, with non-virtual users only; at
			// SUPER_USER it is hidden, and at any other level it stays empty.
			if (UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.ushorts_ADMIN_GROUP == ble.CountSecurityLevel) 
			{
                // Los usuarios podran ser incluidos como miembros de perfil
				foreach (MibeVio.UMAPI.BLEItemUMAPIUser oUser in ble.Users) 
				{
					if (!oUser.Virtual) 
					{
						ListViewItem oListViewUser = new ListViewItem((string)oUser.Name,0);
						// Each row gets its own Font instance.
						oListViewUser.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
						oListViewUser.Tag = oUser;
						oListViewUser.Checked = false;
						this.listViewUsers.Items.Add(oListViewUser);
						// Indexer assignment, so a duplicate name overwrites the earlier entry
						// while both rows stay in the list.
						htUsers[oUser.Name] = oListViewUser;
					 } 
				}
			}
			else
			if (UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.ushorts_SUPER_USER == ble.CountSecurityLevel) 
			{			
				this.listViewUsers.Visible = false;
				this.labelUsers.Visible = false;
			}

			// At ADMIN_GROUP, Admin2 is hidden and Admin1 takes its position; with no users,
			// Admin1 is forced on and the User option is hidden.
			if (UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.ushorts_ADMIN_GROUP == ble.CountSecurityLevel) 
			{
                // Nivell de seguretat 1?, sempre ?
				radioButtonSecurityLevelAdmin2.Visible = false;
                radioButtonSecurityLevelAdmin1.Top = radioButtonSecurityLevelAdmin2.Top;

                // (si no hi han usuaris als que atorgar permisos): -> Nivel de seguridad 1					
				if (ble.Users.Count == 0)
				{					
					radioButtonSecurityLevelAdmin1.Checked = true;
					radioButtonSecurityLevelUser.Visible = false;
				}
			}
			else
			{			
				// At any other level with no users, Admin1 is the only visible option and is
				// checked.
				if (ble.Users.Count == 0)
				{					
					radioButtonSecurityLevelAdmin1.Checked = true;
					radioButtonSecurityLevelAdmin2.Visible = false;
					radioButtonSecurityLevelUser.Visible = false;
				}
			}

			this.textBoxCode_TextChanged(null, null);

			// LDAP?
			this.radioButtonLDAPGroup.Enabled = UMAPILib.CNTSecurity.UseCustomLDAPServer;

			// Applies visibility for whichever type radio is checked; for a generic profile this
			// makes the user list visible again, overriding the hiding done above.
			radioButtonGenericProfile_CheckedChanged(null, null);
		}

		/// <summary>
		/// Returns false to stop the action without creating anything, true once creation finishes;
		/// any exception is logged against msgLog and rethrown.
		/// </summary>
		protected override bool OnAction(MibeVio.Types.IBLEItem item)
		{
			MibeVio.UMAPI.BLEItemUMAPIProfiles coll = (MibeVio.UMAPI.BLEItemUMAPIProfiles) item;
			
			ResourceManager resourceManager = new ResourceManager();

			// Establecer la clave en mayusculas:
			this.textBoxCode.Text = this.textBoxCode.Text.Trim().ToUpper();

            // A special profile
			if ("RECYCLE USERS" == this.textBoxCode.Text && this.GetType().Equals(typeof(frmActionWindowUMAPIAddProfile)))
			{
				// The reserved-name test applies only when the runtime type is exactly this class,
				// so the Site subclass accepts the name.
				string caption = resourceManager.GetString("error");
				string msg = resourceManager.GetString("msg_reserved_profile");
				MessageBox.Show(this, msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			// Audit
			string msgLog = String.Format("{0} '{1}' ({2})",resourceManager.GetString("UMAPIAddProfile"),this.textBoxCode.Text,coll.ProfilesKind.ToString());
			
			// Kept outside the try; AddProfile may return null, and each branch then skips member
			// handling while the audit entry is still written.
			MibeVio.UMAPI.BLEItemUMAPIProfile oProfile = null;
			try
			{
				// Solo perfil genérico
				if (this.radioButtonGenericProfile.Checked)
				{	
					// Create
                    oProfile = coll.AddProfile(this.textBoxCode.Text, this.textBoxDescription.Text,
						UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.undef, "", UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.ushorts_START);

					// Logged right after AddProfile returns, whether or not a profile came back.
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msgLog);

                    // Los usuarios podran ser incluidos como miembros de perfil
					if (null != oProfile)
					{
                        // Add users to profile
						foreach (ListViewItem item_ in this.listViewUsers.Items) 
						{
							// The Tag holds the user object stored when the row was built in
							// OnSelectItem.
							MibeVio.UMAPI.BLEItemUMAPIUser oUser = (MibeVio.UMAPI.BLEItemUMAPIUser) item_.Tag;

							if (item_.Checked)				
							{
								msgLog = String.Format(resourceManager.GetString("Audit.UMAPIAddUserToProfile"),oUser.Name,this.textBoxCode.Text + " -> " + coll.ProfilesKind );

								oProfile.AddUser(oUser);

								GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msgLog);							
							}
						} 
					}
				}
                else // Perfil por NT o LDAP
				{
                    // Security Level

					UMAPILib.UmapiEnums.UmapiSecurityLevelEnum nSecurityLevel;
					// Admin1 maps to ADMIN_GROUP, Admin2 to SUPER_USER, and anything else,
					// including the default User option, to NORMAL.
					if (radioButtonSecurityLevelAdmin1.Checked)
						nSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.ushorts_ADMIN_GROUP;
					else if (radioButtonSecurityLevelAdmin2.Checked)
						nSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.ushorts_SUPER_USER;
					else
						nSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.ushorts_NORMAL;

                    // Create
					oProfile = coll.AddProfile(this.textBoxCode.Text, this.textBoxDescription.Text, 
						radioButtonNTGroup.Checked ? UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.ntgroup : UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.ldapgroup,
						String.Format("{0:X2}", this.comboBoxLang.Lang ),
						nSecurityLevel);

					// The language is formatted as two upper-case hex digits, so Lang 9 becomes
					// "09" and Lang 26 becomes "1A".
					GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msgLog);

					// Preferences
					fenvatec.UserPreferences preferences = new UserPreferences();
					// Only the group branch saves the language, because only that branch shows the
					// language combo.
					preferences.Save(comboBoxLang);

					if (null != oProfile)
					{
                        // For NT groups the matching NT account is looked up by a case-insensitive
                        // name comparison; the first match wins.
                        if (oProfile.ProfileKind == UMAPILib.UmapiEnums.UmapiProfileKindEnum.ntgroup)
                        {
                            // Find the user
                            bool blFound = false;
                            MibeVio.Database.BLEItemNTAccount oAccount = null;

                            MibeVio.Database.BLEDatabase oBLEDatabase = MibeVio.Database.BLEDatabase.GetInstance();
                            MibeVio.Database.BLEItemDataLinksGroup oDataLinksGroup = GarteRia.LoggedUser.GetInstance().DataLinksGroup;
                            System.Collections.CaseInsensitiveComparer comparer = new System.Collections.CaseInsensitiveComparer();

                            foreach (MibeVio.Database.BLEItemNTAccount oAccount_ in oBLEDatabase.NTAccounts)
                            {
                                // case sensitive?
                                if (comparer.Compare(oAccount_.Name.ToString(), oProfile.Name.ToString()) == 0)
                                {
                                    blFound = true;
                                    oAccount = oAccount_;
                                    break;
                                }
                            }

                            // No existe, crearlo aunque depurar caso de error advertencia(experimental)
                            if (!blFound)
                            {
                                try
                                {
                                    // If adding the account throws, the error is swallowed and
                                    // oAccount stays null, so no data link references are added.
                                    oAccount = oDataLinksGroup.AddNTAccount(oProfile.Name.ToString(), false, true);
                                }
                                catch { };
                            }

                            if (null != oAccount)
                            {
                                // Each data link that holds a "users" account gets a reference to
                                // the group's NT account; links without one are skipped.
                                foreach (MibeVio.Database.BLEItemDataLink oDataLink in oDataLinksGroup.DataLinks)
                                {
                                    MibeVio.Database.BLEItemDBAccount oDBAccount = oDataLink.Find("users");
                                    if (null != oDBAccount)
                                    {
                                        oDBAccount.AddReference(oAccount);
                                    }
                                }
                            }
                        }
						
						// Collects only users that already existed and only for NT groups; newly
						// created virtual users are not added.
						ArrayList virtualUsers = new ArrayList();
																
						// Users
						System.Collections.Generic.List<string> users = UMAPILib.CNTSecurity.GroupUsers(this.textBoxCode.Text.ToUpper(), this.radioButtonLDAPGroup.Checked);
						//  Get virtual users

						UMAPILib.UmapiEnums.UmapiUserAuthenticationType nAuthenticationType = radioButtonNTGroup.Checked ? UMAPILib.UmapiEnums.UmapiUserAuthenticationType.nt : UMAPILib.UmapiEnums.UmapiUserAuthenticationType.ldap;

						// Virtual users has to have a security level of promoted or undef
						UMAPILib.UmapiEnums.UmapiSecurityLevelEnum nVirtualUserSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.undef;

						if (null != users) 
						{							
							foreach (string _user in users) 
							{												
								// Upper-cased so the key lookup and any new user use the same form
								// as the group code.
								string user = _user.ToUpper();
								
								string msg_ = String.Format("{0} '{1}' ({2}, {3})",resourceManager.GetString("UMAPIAddUser"),user,resourceManager.GetString("SecurityLevel."+nVirtualUserSecurityLevel.ToString()),nAuthenticationType.ToString());

								try
								{
                                    // Virtual user exists? 
									MibeVio.Types.BLEItemKey key = MibeVio.UMAPI.BLEItemUMAPIUser.GetKey(typeof(MibeVio.UMAPI.BLEItemUMAPIUser),user);
									// Returns null when no user with this key exists, which
									// triggers creation below.
									MibeVio.UMAPI.BLEItemUMAPIUser virtualUser = (MibeVio.UMAPI.BLEItemUMAPIUser) ble.GetItem(key);

                                    // Create virtual user
									if (null == virtualUser) 
									{
                                        // A virtual user has always  a date of undef and a default lang of undef
                                        // (needs call UMAPILib.GroupInUserMode.Logon).
                                        ble.Users.AddUser(user, DateTime.MinValue, nVirtualUserSecurityLevel, nAuthenticationType, false /*bForceDateUndef*/, "", false, "", "", UMAPILib.Schema.TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED, true /*bNotify*/, "0");

                                        // After AddUser the user is fetched again by key so the
                                        // object added to the profile is the stored one.
                                        GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg_);

                                        // Refreshreference
                                        virtualUser = (MibeVio.UMAPI.BLEItemUMAPIUser)ble.Users[key];
									}
									// Add virtual users to actions audit
									else if (oProfile.ProfileKind == UMAPILib.UmapiEnums.UmapiProfileKindEnum.ntgroup) 
									{
										// Existing users are remembered so they can be notified
										// after every member has been added.
										virtualUsers.Add(virtualUser);
									}

									msg_ = String.Format(resourceManager.GetString("Audit.UMAPIAddUserToProfile"),user,this.textBoxCode.Text + " -> " + coll.ProfilesKind );
                                					
									// The true flag raises the profile's event for each member
									// added.
									oProfile.AddUser(virtualUser, true /*evt*/);

									// log
									GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg_);
								}							
								catch (Exception e)
								{
									// A member failure is logged with that member's message and
									// rethrown; the outer catch then logs it again with msgLog,
									// leaving two error entries.
									GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}",msg_,e.Message));
									throw e;
								}
							}

							// virtual users let them to be reflect in other windows
							foreach (MibeVio.UMAPI.BLEItemUMAPIUser virtualUser in virtualUsers) 
							{	
								// Only users still marked virtual after the loop are notified.
								if (virtualUser.Virtual) 
								{
                                    virtualUser.NotifyStateChanged();
								}
							}
						}						
					}									
				}
				
				// Save radio button prefs
				fenvatec.UserPreferences profilepreferences = new UserPreferences();			
				// Reached only if creation and member handling threw nothing, so a failed action
				// leaves the saved type choice unchanged.
				profilepreferences.Save(radioButtonGenericProfile);
				profilepreferences.Save(radioButtonLDAPGroup);
				profilepreferences.Save(radioButtonNTGroup);																
			}
			catch(Exception e)
			{	
				GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}",msgLog,e.Message));
				throw e;
			}
			// Reached only after the try finishes without an exception.
			return true;
		}

		private void textBoxCode_TextChanged(object sender, System.EventArgs e)
		{			
		}
		
		#region LDAP Group Search functions

		/// <summary>
		/// Fills the code box from a picker suited to the checked type; with generic checked it
		/// does nothing.
		/// </summary>
		public void SearchNTGroup()
		{
			// Choose domain & group
			if (this.radioButtonNTGroup.Checked)
			{
                AlreLix.Net.DsObjectPickerWrapper.ObjectPickerWrapper ADObjectPicker = new AlreLix.Net.DsObjectPickerWrapper.ObjectPickerWrapper();
                // Only the first selected object is used even if several come back; null or an
                // empty array leaves the code box unchanged.
                AlreLix.Net.DsObjectPickerWrapper.ADObject[] selectedObjects = ADObjectPicker.ShowObjectPickerForNTGroups(this.Handle);
				if (null != selectedObjects && selectedObjects.Length != 0)
				{
					string name = selectedObjects[0].Name;

					// An empty domain falls back to the logged user's domain, so name "SALES" with
					// no domain in domain "CORP" gives "CORP\SALES".
					string domain = (0 < selectedObjects[0].Domain.Length) ? selectedObjects[0].Domain : GarteRia.LoggedUser.GetInstance().UserDomain;

                    // Insert in text box
					this.textBoxCode.Text = domain + @"\" + name;

				}
			}
			else if (this.radioButtonLDAPGroup.Checked)
			{
                // Custom LDAP

                this.Cursor = Cursors.WaitCursor;
                // This branch runs only when LDAP is checked, so ldap is the type passed; the wait
                // cursor covers only the window's construction.
                UserAssistanceWindows.frmUserAssistanceWindowNTUsers form = new frmUserAssistanceWindowNTUsers(this.radioButtonLDAPGroup.Checked ? UMAPILib.UmapiEnums.UmapiUserAuthenticationType.ldap : UMAPILib.UmapiEnums.UmapiUserAuthenticationType.nt, true);
                form.MultiSelect = false;
                this.Cursor = Cursors.Arrow;

				// The assistance window gets the code box as its target before it is shown.
				form.targetTextBox = this.textBoxCode;
                ShowUserAssistanceWindow(form);
			}
		}
		
		private void linkLabelSearchNTGroup_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Handles the search link's click by running the same search.
			SearchNTGroup();
		}

		// Check NT Group CheckedChanged
		private void radioButtonGenericProfile_CheckedChanged(object sender, System.EventArgs e)
		{			
			// Shared by all three type radios; a switch fires it for both the unchecked and the
			// checked button, and each call works only from the current state, so repeats give the
			// same result.
			if (this.radioButtonNTGroup.Checked) 
			{
                // Group NT
                SetVisibleProfileGroupsControls(true);

                // No hi ha llista d'usuaris associats
				this.listViewUsers.Visible = false;
				this.labelUsers.Visible = false;
				this.linkLabelSearchNTGroup.Visible = true;

			}
			else if (this.radioButtonLDAPGroup.Checked)
			{
                SetVisibleProfileGroupsControls(true);

				this.listViewUsers.Visible = false;
				this.labelUsers.Visible = false;
				this.linkLabelSearchNTGroup.Visible = true;
			}
			else // Profile
			{
				SetVisibleProfileGroupsControls(false);
		
				this.listViewUsers.Visible = true;
				this.labelUsers.Visible = true;
                // Moves the list up to the label's row so it does not leave a gap.
                this.listViewUsers.Top = this.labelUsers.Top;
				this.linkLabelSearchNTGroup.Visible = false;
				
			}

            // Control label size workaround  
            if (this.labelSecurityLevel.Top < this.labelDefaultLanguage.Top)
            {
                // Texts come from the Tags, not from the current texts, so repeated calls do not
                // swap them back.
                this.labelDefaultLanguage.Text = (string) this.labelSecurityLevel.Tag;
                this.labelSecurityLevel.Text = (string) this.labelDefaultLanguage.Tag;
            }
		}

        /// <summary>
        /// Virtual so the Site window can override it; its override always passes false, which
        /// keeps these controls hidden.
        /// </summary>
        protected virtual void SetVisibleProfileGroupsControls(bool visible)
        {
            this.panelSecurityLevel.Visible = visible;
            this.comboBoxLang.Visible = visible;
            this.labelDefaultLanguage.Visible = visible;
            this.labelSecurityLevel.Visible = visible;
        }

		/// <summary>
		/// Passed to ValidateEntryName as the callback to use when a name matches more than one
		/// entry; returns the chosen entry.
		/// </summary>
		private string QueryForProfileChoice(string[,] profiles)
		{
			return ActionWindows.frmActionWindowSelectEntryFromMultiple.Execute(profiles);
		}

		private void ProcessTextBoxCode()
		{
			// An empty code skips validation entirely and is left to the base Check.
			if (this.textBoxCode.Text.Length > 0)
			{
				UMAPILib.CNTSecurity.OnMultipleEntriesAvailable onMultipleEntriesAvailable = new UMAPILib.CNTSecurity.OnMultipleEntriesAvailable(this.QueryForProfileChoice);

				string value = UMAPILib.UMAPIUser.NTName(this.textBoxCode.Text);
				bool blEntryFound = false;

				if (this.radioButtonNTGroup.Checked)
				{
					// format of name always fqdn?
					blEntryFound = UMAPILib.CNTSecurity.ValidateEntryName(ref value, false, false, onMultipleEntriesAvailable);
				}
				else if (this.radioButtonLDAPGroup.Checked)
				{
					blEntryFound = UMAPILib.CNTSecurity.ValidateEntryName(ref value, true, false, onMultipleEntriesAvailable);
				}
				else
				{
					// Generic profiles accept the normalised name without a directory check.
					blEntryFound = true;
				}

				if (blEntryFound)
				{
					this.textBoxCode.Text = value;
				}
				else
				{
					ResourceManager resourceManager = new ResourceManager();
					if (this.radioButtonNTGroup.Checked)
					{
						// A failed lookup only shows a warning on the code box; ProcessTextBoxCode
						// itself does not change the result of Check.
						this.textBoxCode.Warning(resourceManager.GetString("UMAPIAddProfile.Warning.IsNotValidNTGroup"));
					}
					else if (this.radioButtonLDAPGroup.Checked)
					{
						this.textBoxCode.Warning(resourceManager.GetString("UMAPIAddProfile.Warning.IsNotValidLDAPGroup"));
					}
				}
			}
		}
		#endregion
		protected override bool Check()
		{
			// Runs before base.Check so the base validation sees the normalised code.
			this.ProcessTextBoxCode();

			return base.Check();
		}
	}
}
