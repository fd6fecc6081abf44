/*
 * Edits an existing database account by reusing the add-account form it derives from. The account
 * name is shown but locked. On selection, the authentication fields are filled from the account,
 * and the base list of Windows accounts is loaded. Each existing link is then marked as a checked
 * entry; if no entry exists, one is added from the global account list. On action, the credentials
 * are updated, a link is added for every checked entry, and every link whose name matches no
 * checked entry is removed.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.DirectoryServices;
using fenvatec.Controls;
using fenvatec;

using MibeVio.Types;
using MibeVio.Log;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.Fentelin;
using MibeVio.UMAPI;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindowDatabaseUpdateDBAccount.
	/// </summary>
	public class frmActionWindowDatabaseUpdateDBAccount : frmActionWindowDatabaseAddDBAccount
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmActionWindowDatabaseUpdateDBAccount()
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
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowDatabaseUpdateDBAccount));
			this.SuspendLayout();
			//
			// labelDBAccountName
			//
			this.labelDBAccountName.Name = "labelDBAccountName";
			this.labelDBAccountName.Size = ((System.Drawing.Size)(resources.GetObject("labelDBAccountName.Size")));
			this.labelDBAccountName.Text = resources.GetString("labelDBAccountName.Text");
			//
			// labelNTAccounts
			//
			this.labelNTAccounts.Name = "labelNTAccounts";
			this.labelNTAccounts.Size = ((System.Drawing.Size)(resources.GetObject("labelNTAccounts.Size")));
			this.labelNTAccounts.Text = resources.GetString("labelNTAccounts.Text");
			//
			// labelAuthentication
			//
			this.labelAuthentication.Name = "labelAuthentication";
			this.labelAuthentication.Size = ((System.Drawing.Size)(resources.GetObject("labelAuthentication.Size")));
			this.labelAuthentication.Text = resources.GetString("labelAuthentication.Text");
			// 
			// panelLeftMargin
			// 
			this.panelLeftMargin.Name = "panelLeftMargin";
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
			// 
			// linkLabelApply
			// 
			this.linkLabelApply.Name = "linkLabelApply";
			this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
			// 
			// linkLabelOK
			// 
			this.linkLabelOK.Name = "linkLabelOK";
			this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
			// 
			// frmActionWindowDatabaseUpdateDBAccount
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
			this.Name = "frmActionWindowDatabaseUpdateDBAccount";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Initializes data in the window.
		/// </summary>
		/// <param name="item"><see cref="IBLEItem"/> selected to do the action.</param>
		protected override void OnSelectItem(IBLEItem item)
		{
			BLEItemDBAccount dbaccount = (BLEItemDBAccount)item;

			// Stores the account's data link in the base form's field before the base list of
			// Windows accounts is loaded.
			this.dataLink = dbaccount.DataLink;

			StringBuilder temp = new StringBuilder();
			temp.AppendFormat(this.labelNTAccountsFormat, dbaccount.DataLink.DataLinksGroup.Name, dbaccount.DataLink.Product.FriendlyName);
			this.labelNTAccounts.Text = temp.ToString();
		
			this.comboBoxMandatoryName.Text = dbaccount.Name;
			// Locked so the edit cannot change which account is updated.
			comboBoxMandatoryName.Enabled = false;
			if (dbaccount.AuthorizationType == remoteclient.enAuthorizationType.authDBMS)
			{
				this.radioButtonDBMSAuthentication.Checked	= true;
				this.radioButtonAuthentication.Checked		= false;

				this.textBoxMandatoryUser.Text	= dbaccount.User;
				this.textBoxPassword.Text		= dbaccount.Password;
			}
			else
			{
				this.radioButtonAuthentication.Checked	= true;
				this.radioButtonDBMSAuthentication.Checked= false;

				// For non-DBMS authentication, the credential boxes are cleared instead of showing
				// stored values.
				this.textBoxMandatoryUser.Text	= "";
				this.textBoxPassword.Text		= "";
			}

			LoadListNTAccounts(dbaccount.DataLink);

			BLEDatabase blenv = BLEDatabase.GetInstance();

			foreach(BLEItemReference reference in dbaccount)
			{
				bool exist = false;

				foreach(ListViewItem listItem in this.listViewNTAccounts.Items)
				{
					// Checked entries are skipped, so each reference checks at most one entry that
					// is still unchecked.
					if(listItem.Checked)
					{
						continue;
					}
					if( (
						new CaseInsensitiveComparer().Compare(
						reference.Name.ToString(), listItem.Text)) == 0)
					{
						//Pulsar la referencia
						listItem.Checked = true;
						exist = true;
						break;
					}
				}
				if(!exist)
				{
					// If the linked account is not in the loaded list, it is found by name among
					// all known Windows accounts and added as a checked entry with the account in
					// Tag. A name found in neither place is not shown.
					foreach(BLEItemNTAccount find in blenv.NTAccounts)
					{
						if( (new CaseInsensitiveComparer().Compare(
							reference.Name.ToString(), find.Name.ToString())) == 0)
						{
							ListViewItem item2 = new ListViewItem(find.Name);
							item2.Tag = find;
							item2.Checked = true;
							this.listViewNTAccounts.Items.Add(item2);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Do the action in the item
		/// </summary>
		/// <param name="item">Item where this action</param>
		/// <returns><B>true</B> true if all thing is right and the windows close without clear the
		/// informations selected; caso contrario, <B>false</B> for continue in this window.</returns>
		/// <exception cref="CancelActionException">this exception is canceled by the user.</exception>
		protected override bool OnAction(IBLEItem item)
		{
			BLEItemDBAccount dbaccount = (BLEItemDBAccount)item;
			remoteclient.enAuthorizationType authorizationType;
			string user;
			string password;
			
			// The authentication type follows whether the DBMS panel is enabled, not which radio
			// button is checked.
			if(this.panelDBMSAuthentication.Enabled)
			{
				authorizationType = remoteclient.enAuthorizationType.authDBMS;
				user = this.textBoxMandatoryUser.Text;
				password = this.textBoxPassword.Text;
			}
			else
			{
				authorizationType = remoteclient.enAuthorizationType.authNT;
				user = ""; password = "";
			}
			dbaccount.Update(user, password, authorizationType);

			string strSecurityType = dbaccount.DataLink.DBProperties.ToString();

			foreach(ListViewItem listItem in this.listViewNTAccounts.Items)
			{
				if(listItem.Checked)
				{
					// Tag holds a BLEItemNTAccount both for base-loaded entries, as the cast
					// assumes, and for entries added in OnSelectItem.
					dbaccount.AddReference((BLEItemNTAccount)listItem.Tag);
				}
			}
			ArrayList remove = new ArrayList();
			
			// Example: with references A and B, and checked entries "a" and C, links are added for
			// "a" and C; A matches "a" ignoring case and stays, while B matches no checked entry
			// and is removed.
			foreach(BLEItemReference reference in dbaccount)
			{
				bool exist = false;

				foreach(ListViewItem listItem in this.listViewNTAccounts.Items)
				{
					if(listItem.Checked)
					{
						if( (
							new CaseInsensitiveComparer().Compare(
							reference.Name.ToString(), listItem.Text)) == 0)
						{
							exist = true;
						}
					}
				}

				if(!exist)
				{
					remove.Add(reference);
				}
			}
			// Links are removed only after the foreach over the account has finished, so nothing
			// is removed while that loop is still walking the references.
			for(int i = 0; i < remove.Count; i++)
			{
				((BLEItemReference)remove[i]).Remove();
			}
			return true;
		}
	}
}
