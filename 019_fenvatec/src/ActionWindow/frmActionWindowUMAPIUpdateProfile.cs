/*
 * A profile-editing action window: OnSelectItem fills the form from the selected profile, and
 * OnAction writes the edits back and records each change in the system audit. Profiles of type
 * Users show a checkbox list of non-virtual users, with the pre-checked rows depending on the
 * security-level settings. Other profiles show the default language and security-level choices
 * instead. The ble and htUsers fields are created on the first OnSelectItem call, so OnAction
 * syncs user membership only after a selection has happened.
 */
using MibeVio.Environment;
using MibeVio.Types;
using MibeVio.UMAPI;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static UMAPILib.UmapiEnums;
using GarteRia;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowUMAPIUpdateProfile : frmActionWindow
	{
		protected Label labelConfirmation;

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;
		
		protected string	m_ConfirmationFormat;
		private Panel panelCaptions;
		private BLEUMAPI ble;
		private Label labelUsers;
		private Label labelDescription;
		private Panel panelControls;
		private ColumnHeader listColumnHeaderName;
		private TextBox textBoxDescription;
		private Panel panelAtopList;
		private ListView listViewUsers;
		protected Label labelSecurityLevel;
		protected System.Windows.Forms.Label labelDefaultLanguage;
		protected System.Windows.Forms.Panel panelSecurityLevel;
		private RadioButton radioButtonSecurityLevelUser;
		private RadioButton radioButtonSecurityLevelAdmin2;
		private RadioButton radioButtonSecurityLevelAdmin1;
		protected fenvatec.Controls.ComboBoxLang comboBoxLang;
		private Hashtable htUsers;
		public frmActionWindowUMAPIUpdateProfile()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The designer text is kept as a composite format string, so each later selection
			// formats from the original text ({0} becomes the profile name) rather than from the
			// last substituted caption.
			m_ConfirmationFormat = labelConfirmation.Text;
			// Only an exact instance of this class fills the language combo here; derived windows
			// skip this load.
			if (this.GetType().Equals(typeof(frmActionWindowUMAPIUpdateProfile)))
				comboBoxLang.LoadLangs(BLEItemUMAPIUser.AvailableLangs);
		}

		protected override void OnSelectItem(IBLEItem item)
		{
			BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;

			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
			strBuilder.AppendFormat(m_ConfirmationFormat, profile.Name);
			labelConfirmation.Text  = strBuilder.ToString();

			textBoxDescription.Text = profile.Description;

			// Lazy setup on the first selection; htUsers is then reused and cleared for each Users
			// profile.
			if (ble == null)
			{
				ble = BLEUMAPI.GetInstance();
				htUsers = new Hashtable();
			}

			if (profile.ProfileType == UmapiUserProfileTypeEnum.Users)
			{
				panelSecurityLevel.Visible		= false;
				comboBoxLang.Visible			= false;
				labelDefaultLanguage.Visible	= false;
				labelSecurityLevel.Visible		= false;
				listViewUsers.Visible = true;
				labelUsers.Visible = true;
				listViewUsers.Top = labelUsers.Top;
				listViewUsers.Items.Clear();
				htUsers.Clear();
				foreach (BLEItemUMAPIUser user in ble.Users)
				{
					if (!user.Virtual)
					{
						// Maps each user name to its list row for the lookups below; a duplicate
						// name overwrites the map entry, though both rows stay in the list.
						htUsers[user.Name] = listViewUsers.Items.Add(user.Name);
						((ListViewItem)htUsers[user.Name]).Tag = user;
					}
				}

				if (UmapiSecurityLevelEnum.Admin2 == ble.CountSecurityLevel)
				{
					if (UmapiSecurityLevelEnum.Admin2 == ble.User.SecurityLevel)
					{
						// Attached users start checked and Detached users unchecked, while rows
						// with any other link status are taken out of the list.
						foreach (ListViewItem lvi in listViewUsers.Items)
						{
							UmapiUserProfileLinkStatusEnum status = ((BLEItemUMAPIUser)lvi.Tag).GetProfileLinkStatus(profile.Name, profile.ProfileKind);
							switch (status)
							{
								case UmapiUserProfileLinkStatusEnum.Attached:
									lvi.Checked = true;
									break;
								case UmapiUserProfileLinkStatusEnum.Detached:
									break;
								default:
									lvi.Remove();
									break;
							}
						}
					}
					else if (UmapiSecurityLevelEnum.Admin1 == ble.User.SecurityLevel)
					{
						// An Admin1 user who does not own the profile gets an empty, hidden list,
						// so OnAction has no rows to add or remove.
						if (profile.grantStatusC != UmapiPermissionStatusEnum.Own)
						{
							listViewUsers.Visible = false;
							labelUsers.Visible = false;
							listViewUsers.Items.Clear();
							return;
						}
						foreach (ListViewItem lvi in listViewUsers.Items)
						{
							UmapiUserProfileLinkStatusEnum status = ((BLEItemUMAPIUser)lvi.Tag).GetProfileLinkStatus(profile.Name, profile.ProfileKind);
							switch (status)
							{
								case UmapiUserProfileLinkStatusEnum.Attached:
									lvi.Checked = true;
									break;
								case UmapiUserProfileLinkStatusEnum.Detached:
									// Detached users appear checked but in red; rows with other
									// statuses stay unchecked and remain listed.
									lvi.Checked = true;
									lvi.ForeColor = Color.Red;
									break;
							}
						}
					}
				}
				else
				{
					// Checks the rows of current profile members; members with no row, such as
					// virtual users, are skipped.
					foreach (BLEItemUMAPIUser listBoxUser in profile)
						if (htUsers[listBoxUser.Name] != null)
							((ListViewItem)htUsers[listBoxUser.Name]).Checked = true;
				}
			}
			else
			{
				panelSecurityLevel.Visible		= true;
				comboBoxLang.Visible			= true;
				labelDefaultLanguage.Visible	= true;
				labelSecurityLevel.Visible		= true;
				listViewUsers.Visible			= false;
				labelUsers.Visible				= false;
				comboBoxLang.Lang = profile.DefaultLang;
				switch (profile.DefaultSecurityLevel)
				{
					case UmapiSecurityLevelEnum.Admin1:
						this.radioButtonSecurityLevelAdmin1.Checked = true;
						break;
					case UmapiSecurityLevelEnum.Admin2:
						this.radioButtonSecurityLevelAdmin2.Checked = true;
						break;
					case UmapiSecurityLevelEnum.User:
						this.radioButtonSecurityLevelUser.Checked = true;
						break;
				}

				// An Admin2 user can see the default level but cannot change it.
				if (UmapiSecurityLevelEnum.Admin2 == ble.User.SecurityLevel)
				{
					this.radioButtonSecurityLevelUser.Enabled		= false;
					this.radioButtonSecurityLevelAdmin2.Enabled		= false;
					this.radioButtonSecurityLevelAdmin1.Enabled		= false;
				}

				// With no users, Admin1 is forced and the other two choices are hidden.
				if (ble.Users.Count == 0)
				{
					this.radioButtonSecurityLevelAdmin1.Checked = true;
					this.radioButtonSecurityLevelUser.Visible = false;
					this.radioButtonSecurityLevelAdmin2.Visible = false;
				}

				if (UmapiSecurityLevelEnum.Admin1 == ble.CountSecurityLevel)
				{
					this.radioButtonSecurityLevelAdmin2.Visible		= false;
					// Admin1 takes the hidden Admin2 slot so no gap is left.
					this.radioButtonSecurityLevelAdmin1.Top			= this.radioButtonSecurityLevelAdmin2.Top;
				}
			}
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
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIUpdateProfile));
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.panelCaptions = new System.Windows.Forms.Panel();
			this.labelSecurityLevel = new System.Windows.Forms.Label();
			this.labelDefaultLanguage = new System.Windows.Forms.Label();
			this.labelUsers = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.panelControls = new System.Windows.Forms.Panel();
			this.panelSecurityLevel = new System.Windows.Forms.Panel();
			this.radioButtonSecurityLevelUser = new System.Windows.Forms.RadioButton();
			this.radioButtonSecurityLevelAdmin2 = new System.Windows.Forms.RadioButton();
			this.radioButtonSecurityLevelAdmin1 = new System.Windows.Forms.RadioButton();
			this.comboBoxLang = new fenvatec.Controls.ComboBoxLang();
			this.listViewUsers = new System.Windows.Forms.ListView();
			this.listColumnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.panelAtopList = new System.Windows.Forms.Panel();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.clientSpace.SuspendLayout();
			this.panelCaptions.SuspendLayout();
			this.panelControls.SuspendLayout();
			this.panelSecurityLevel.SuspendLayout();
			this.SuspendLayout();
			// panelLeftMargin
			resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
			// linkLabelCancel
			resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
			// linkLabelApply
			resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
			// linkLabelOK
			resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
			// clientSpace
			this.clientSpace.Controls.Add(this.panelControls);
			this.clientSpace.Controls.Add(this.panelCaptions);
			this.clientSpace.Controls.Add(this.labelConfirmation);
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// labelConfirmation
			resources.ApplyResources(this.labelConfirmation, "labelConfirmation");
			this.labelConfirmation.Name = "labelConfirmation";
			// panelCaptions
			this.panelCaptions.Controls.Add(this.labelSecurityLevel);
			this.panelCaptions.Controls.Add(this.labelDefaultLanguage);
			this.panelCaptions.Controls.Add(this.labelUsers);
			this.panelCaptions.Controls.Add(this.labelDescription);
			resources.ApplyResources(this.panelCaptions, "panelCaptions");
			this.panelCaptions.Name = "panelCaptions";
			// labelSecurityLevel
			resources.ApplyResources(this.labelSecurityLevel, "labelSecurityLevel");
			this.labelSecurityLevel.Name = "labelSecurityLevel";
			// labelDefaultLanguage
			resources.ApplyResources(this.labelDefaultLanguage, "labelDefaultLanguage");
			this.labelDefaultLanguage.Name = "labelDefaultLanguage";
			// labelUsers
			resources.ApplyResources(this.labelUsers, "labelUsers");
			this.labelUsers.Name = "labelUsers";
			// labelDescription
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.Name = "labelDescription";
			// panelControls
			this.panelControls.Controls.Add(this.panelSecurityLevel);
			this.panelControls.Controls.Add(this.comboBoxLang);
			this.panelControls.Controls.Add(this.listViewUsers);
			this.panelControls.Controls.Add(this.panelAtopList);
			this.panelControls.Controls.Add(this.textBoxDescription);
			resources.ApplyResources(this.panelControls, "panelControls");
			this.panelControls.Name = "panelControls";
			// panelSecurityLevel
			this.panelSecurityLevel.Controls.Add(this.radioButtonSecurityLevelUser);
			this.panelSecurityLevel.Controls.Add(this.radioButtonSecurityLevelAdmin2);
			this.panelSecurityLevel.Controls.Add(this.radioButtonSecurityLevelAdmin1);
			resources.ApplyResources(this.panelSecurityLevel, "panelSecurityLevel");
			this.panelSecurityLevel.Name = "panelSecurityLevel";
			// radioButtonSecurityLevelUser
			this.radioButtonSecurityLevelUser.Checked = true;
			resources.ApplyResources(this.radioButtonSecurityLevelUser, "radioButtonSecurityLevelUser");
			this.radioButtonSecurityLevelUser.Name = "radioButtonSecurityLevelUser";
			this.radioButtonSecurityLevelUser.TabStop = true;
			// radioButtonSecurityLevelAdmin2
			resources.ApplyResources(this.radioButtonSecurityLevelAdmin2, "radioButtonSecurityLevelAdmin2");
			this.radioButtonSecurityLevelAdmin2.Name = "radioButtonSecurityLevelAdmin2";
			// radioButtonSecurityLevelAdmin1
			resources.ApplyResources(this.radioButtonSecurityLevelAdmin1, "radioButtonSecurityLevelAdmin1");
			this.radioButtonSecurityLevelAdmin1.Name = "radioButtonSecurityLevelAdmin1";
			// comboBoxLang
			resources.ApplyResources(this.comboBoxLang, "comboBoxLang");
			this.comboBoxLang.Lang = 0;
			this.comboBoxLang.Langs = null;
			this.comboBoxLang.Name = "comboBoxLang";
			// listViewUsers
			resources.ApplyResources(this.listViewUsers, "listViewUsers");
			this.listViewUsers.BackColor = System.Drawing.SystemColors.Window;
			this.listViewUsers.CheckBoxes = true;
			this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.listColumnHeaderName});
			this.listViewUsers.FullRowSelect = true;
			this.listViewUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewUsers.Name = "listViewUsers";
			this.listViewUsers.UseCompatibleStateImageBehavior = false;
			this.listViewUsers.View = System.Windows.Forms.View.Details;
			// listColumnHeaderName
			resources.ApplyResources(this.listColumnHeaderName, "listColumnHeaderName");
			// panelAtopList
			resources.ApplyResources(this.panelAtopList, "panelAtopList");
			this.panelAtopList.Name = "panelAtopList";
			// textBoxDescription
			resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
			this.textBoxDescription.Name = "textBoxDescription";
			// $this
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowUMAPIUpdateProfile";
			this.clientSpace.ResumeLayout(false);
			this.panelCaptions.ResumeLayout(false);
			this.panelControls.ResumeLayout(false);
			this.panelControls.PerformLayout();
			this.panelSecurityLevel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Returns true once the update and every membership change are done; any failure is logged
		/// as an error and rethrown.
		/// </summary>
		protected override bool OnAction(IBLEItem item)
		{
			BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;

			ResourceManager resourceManager = new ResourceManager();
			string auditText = String.Format("{0} '{1}' ({2})",
				resourceManager.GetString("UMAPIUpdateProfile"), profile.Name, profile.ProfileKind.ToString());

			try
			{
				// Stays empty for Users profiles; otherwise the language is at least two uppercase
				// hex digits, e.g. 9 gives "09" and 1033 gives "409".
				string LangIDHex = "";
				if (profile.ProfileType != UmapiUserProfileTypeEnum.Users)
					LangIDHex = String.Format("{0:X2}", comboBoxLang.Lang);
				// Defaults to User when neither admin button is checked; for Users profiles the
				// hidden buttons still supply the value.
				UmapiSecurityLevelEnum nsl = UmapiSecurityLevelEnum.User;
				if (radioButtonSecurityLevelAdmin1.Checked)
					nsl = UmapiSecurityLevelEnum.Admin1;
				else if (radioButtonSecurityLevelAdmin2.Checked)
					nsl = UmapiSecurityLevelEnum.Admin2;
				profile.Update(textBoxDescription.Text, LangIDHex, nsl);
				if (profile.ProfileType != UmapiUserProfileTypeEnum.Users)
				{
					UserPreferences prefs = new UserPreferences();
					prefs.Save(comboBoxLang);
				}

				// The profile update is audited before any membership change, so it is recorded
				// even if a later add or remove fails.
				LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditText);
				
				// ble is null if no selection has happened yet, which skips the membership sync.
				if ((profile.ProfileType == UmapiUserProfileTypeEnum.Users) && (ble!=null))
				{
					foreach (ListViewItem item1 in listViewUsers.Items)
					{
						BLEItemUMAPIUser user = (BLEItemUMAPIUser)item1.Tag;

						if (item1.Checked)
						{
							// When both levels are Admin2, checking a row validates a Detached
							// link; rows already Attached are left alone.
							if ((ble.CountSecurityLevel == UmapiSecurityLevelEnum.Admin2) && (ble.User.SecurityLevel == UmapiSecurityLevelEnum.Admin2))
							{
								if (user.GetProfileLinkStatus(profile.Name, profile.ProfileKind) == UmapiUserProfileLinkStatusEnum.Detached)
								{
									auditText = String.Format(resourceManager.GetString("Audit.UMAPIValidateUserToProfile"), user.Name, profile.Name + " -> " + profile.ProfileKind.ToString());
									profile.AddUser(user);
									LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditText);
								}
							}
							else
							{
								// Otherwise a checked user is added only if the profile does not
								// already hold that key.
								if (!profile.Contains(user.Key))
								{
									auditText = String.Format(resourceManager.GetString("Audit.UMAPIAddUserToProfile"), user.Name, profile.Name + " -> " + profile.ProfileKind.ToString());
									profile.AddUser(user);
									LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditText);
								}
							}
						}
						else if (!item1.Checked && profile.Contains(user.Key)) 
						{
							// Only the audit wording depends on the mode; the removal is the same
							// in both.
							if ((ble.CountSecurityLevel == UmapiSecurityLevelEnum.Admin2) && (ble.User.SecurityLevel == UmapiSecurityLevelEnum.Admin2))
							{
								auditText = String.Format(resourceManager.GetString("Audit.UMAPIRevokeUserFromProfile"), user.Name, profile.Name + " -> " + profile.ProfileKind.ToString());
							}
							else
							{
								auditText = String.Format(resourceManager.GetString("Audit.UMAPIDeleteUserFromProfile"), user.Name, profile.Name + " -> " + profile.ProfileKind.ToString());
							}
							profile.RemoveUser(user);
							LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditText);
						}
					}
				}
			}
			catch (Exception e)
			{
				// auditText holds the last message set, either the update text or the most recent
				// per-user text, so the error names the step that was in progress.
				LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(
					String.Format("{0}: {1}", auditText, e.Message));
				throw e;
			}
			return true;
		}
	}
}
