using System;
using System.Collections;

using log4net;

using remoteclient;

using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// This class manage a <code>BLEItemDBAccount</code> object.
	///	<p>It's the graphical single item component.
	///	<p>To work with this component we need a <code>BLEItemDataLink</code> gathering informations about this component's DataLink.
	/// </summary>
	public class BLEItemDBAccount : global::MibeVio.Types.BLEItemCollection, global::MibeVio.Types.IBLEItem
	{
		# region statics

		public const string ActionDatabaseDeleteDBAccount = "DatabaseDeleteDBAccount";
		public const string ActionDatabaseUpdateDBAccount = "DatabaseUpdateDBAccount";

		/// <summary>
		/// This is the only interface which can create a new instance for <code>BLEItemDBAccount</code>.
		/// <p>The singleton if necessary and stored in the memory database.
		/// The new instance is also registered in the memory database.
		/// </summary>
		/// <param name="dataLink">The <code>BLEItemDataLink</code> parent.</param>
		/// <param name="name">The name of this DBAccount</param>
		/// <param name="user">The user name</param>
		/// <param name="password">The password for this user.</param>
		/// <param name="authorizationType">The level of authorization.</param>
		/// <returns>The singleton <code>BLEItemDBAccount</code>.</returns>
		public static BLEItemDBAccount GetInstance(BLEItemDataLink dataLink, 
			string name, string user, string password, remoteclient.enAuthorizationType authorizationType)
		{
			// get this singleton from the memory database
			BLEDatabase database = BLEDatabase.GetInstance();

			BLEItemKey key = BLEItem.GetKey(dataLink, name);
			BLEItemDBAccount itemDBAccount = (BLEItemDBAccount)database.GetItem(key);

			// if the singleton is not in the database
			if(itemDBAccount == null)
			{
				// create a new instance and register it
				itemDBAccount = new BLEItemDBAccount(key, dataLink, name, user, password, authorizationType);
				database.Register(itemDBAccount);
			}

			// return the singleton
			return itemDBAccount;
		}

		# endregion statics

		# region constants

		private const string cTrustedConnection = "Trusted Connection";

		# endregion constants

		# region instance variables

		/// <summary>
		/// This is the DataLink where is this DataLink.
		/// </summary>
		private BLEItemDataLink dataLink;

		/// <summary>
		/// This is the name of the owner of the database.
		/// </summary>
		private BLEItemPropertyString user;

		/// <summary>
		/// This is password of the user.
		/// </summary>
		private BLEItemPropertyString password;

		/// <summary>
		/// The authorization type used to connect to the database.
		/// </summary>
		private remoteclient.enAuthorizationType authorizationType;

		# endregion instance variables

		# region constructors

		/// <summary>
		/// The constructor use an unique key
		/// associated to this <code>BLEItemDBAccount</code>
		/// because the key is also used to register it in the database.
		/// </summary>
		private BLEItemDBAccount(BLEItemKey key, BLEItemDataLink dataLink, 
			string name, string user, string password, remoteclient.enAuthorizationType authorizationType) 
			: base(key)
		{
			this.Name = new BLEItemPropertyString(name);
			this.dataLink = dataLink;
			this.authorizationType = authorizationType;
			if (this.authorizationType == remoteclient.enAuthorizationType.XRT_AUTH)
			{
				this.user = new BLEItemPropertyString(user);
				this.password = new BLEItemPropertyString(password);
			}else
			{
				this.user = new BLEItemPropertyString(cTrustedConnection);
				this.password = new BLEItemPropertyString("");
			}
		}

		# endregion constructors

		# region singleton

		[BLEAction(ActionDatabaseDeleteDBAccount, typeof(IsNotUsersDBAccount))]
		[XDLOPermission]
		public void Remove()
		{
			remoteclient.CDComXDLO cDComXDLO = new remoteclient.CDComXDLO();
			remoteclient.IXDLOCOM iXDLOCOM = cDComXDLO.GetRemoteXDLO();

			
			remoteclient.IDataLinksGroup iDataLinksGroup = iXDLOCOM.GetDLGroups().Find((string) dataLink.DataLinksGroup.Name);
			if (iDataLinksGroup != null)
			{
				remoteclient.IDataLinks iDataLinks = iDataLinksGroup.GetDataLinks();
				remoteclient.IDataLink iDataLink = iDataLinks.Find((string) dataLink.Name);
				if (iDataLink != null)
				{
					remoteclient.IDBAccounts iDBAccounts = iDataLink.GetDBAccounts();

					iDBAccounts.Remove((string) this.Name);
				}

				Delete();
			}

			cDComXDLO.Update(iXDLOCOM);
		}

		# endregion singleton

		# region actions

		/// <summary>
		/// Get the user name.
		/// </summary>
		public BLEItemPropertyString User
		{
			get { return this.user; }
		}

		/// <summary>
		/// Get the password associated to this user.
		/// </summary>
		public BLEItemPropertyString Password
		{
			get { return this.password; }
		}

		/// <summary>
		/// Get the authorization type udes to connect to this database.
		/// </summary>
		public remoteclient.enAuthorizationType AuthorizationType
		{
			get { return this.authorizationType; }
		}

		public BLEItemDataLink DataLink
		{
			get { return this.dataLink; }
		}

		[BLEAction(ActionDatabaseUpdateDBAccount)]
		[XDLOPermission]
		public void Update(string user, string password, remoteclient.enAuthorizationType authorizationType)
		{
			remoteclient.CDComXDLO cDComXDLO = new remoteclient.CDComXDLO();
			remoteclient.IXDLOCOM iXDLOCOM = cDComXDLO.GetRemoteXDLO();

			remoteclient.IDataLinksGroup iDataLinksGroup = iXDLOCOM.GetDLGroups().Find((string) dataLink.DataLinksGroup.Name);
			if (iDataLinksGroup != null)
			{
				remoteclient.IDataLinks iDataLinks = iDataLinksGroup.GetDataLinks();
				if (iDataLinks != null)
				{
					remoteclient.IDataLink iDataLink = iDataLinks.Find((string) dataLink.Name);
					if (iDataLink != null)
					{
						remoteclient.IDBAccounts iDBAccounts = iDataLink.GetDBAccounts();
						if (iDBAccounts != null)
						{
							remoteclient.IDBAccount iDBAccount = iDBAccounts.Find((string) this.Name);
							if (iDBAccount != null)
							{
								cDComXDLO.DBAccountIncreaseSecurity(iDBAccount);
								iDBAccount.User = user;
								iDBAccount.Password = password;
								iDBAccount.AuthorizationType = authorizationType;

								cDComXDLO.Update(iXDLOCOM);
								if (user.Length > 0)
								{
									User.Text = user;
								}
								else
								{
									User.Text = cTrustedConnection;
								}
								Password.Text = password;
								this.authorizationType = authorizationType;
							}
						}
					}
				}
			}

			try
			{
				if (remoteclient.enAuthorizationType.XRT_AUTH == authorizationType
					&& "dba" != Name.ToString()
					&& "dbo" != Name.ToString())
				{
					this.DataLink.AddDatabaseUser(this, null);
				}
			}
			catch(Exception e)
			{
				BLEDatabase.history.ErrorFormat(e, "The database user for the db account {0} could not be added", (string) this.Name);
			}
		}

		public void AddReference(BLEItemNTAccount itemNTAccount)
		{
			foreach (BLEItemReference itemReference in this)
			{
				int returnValue = new CaseInsensitiveComparer().Compare(itemReference.Name.ToString(), itemNTAccount.Name.ToString());
				if (returnValue == 0) // if the new nt account is already referenced by this dbAccount
				{
					return;
				}
			}
			foreach (BLEItemDBAccount itemDBAccount in this.dataLink)
			{
				if (itemDBAccount != this)
				{
					foreach (BLEItemReference itemReference in itemDBAccount)
					{
						int returnValue = new CaseInsensitiveComparer().Compare(itemReference.Name.ToString(), itemNTAccount.Name.ToString());
						if (returnValue == 0) // if the new nt account is already referenced by another dbAccount of this dataLink
						{
							itemReference.Remove();
							break;
						}
					}
				}
			}

			CheckIsCollectionInitialized();

			remoteclient.CDComXDLO cDComXDLO = new remoteclient.CDComXDLO();
			remoteclient.IXDLOCOM iXDLOCOM = cDComXDLO.GetRemoteXDLO();

			remoteclient.IDataLinksGroups iDataLinksGroups = iXDLOCOM.GetDLGroups();
			remoteclient.IDataLinksGroup iDLGroup = iDataLinksGroups.Find((string) dataLink.DataLinksGroup.Name);
			remoteclient.IDataLinksGroup iDLGroupLogged = iDataLinksGroups.GetByLoggedNTUser((string) itemNTAccount.Name);

			if (iDLGroup != null && iDLGroupLogged != null)
			{
				remoteclient.IDataLinks iDataLinks = iDLGroup.GetDataLinks();

				remoteclient.INTAccount iNTAccount = iDLGroupLogged.GetNTAccounts().Find((string) itemNTAccount.Name);
				if (iNTAccount != null)
				{
					remoteclient.IDataLink iDataLink = iDataLinks.Find((string) dataLink.Name);
					remoteclient.IDBAccount iDBAccount = iDataLink == null ? null : iDataLink.GetDBAccounts().Find((string) this.Name);

					if (iDBAccount != null)
					{
						BLEDatabase.history.InfoFormat("The nt account {0} will use the db account {1}", (string) itemNTAccount.Name, (string) this.Name);
						iDBAccount.AddNewRef(iNTAccount);
						AddItem(BLEItemReference.GetInstance(this, iNTAccount));
						itemNTAccount.AddReference(this, iNTAccount);
					}
				}
			}

			cDComXDLO.Update(iXDLOCOM);
			try
			{
				CaseInsensitiveComparer cis = new CaseInsensitiveComparer();
				if (authorizationType == enAuthorizationType.TRUSTED
					&& "dba" != Name.ToString()
					&& "dbo" != Name.ToString()
					&& cis.Compare(BLEItemNTAccount.ADMINS, itemNTAccount.Name.ToString()) != 0
					&& cis.Compare("XRTDBAdministrators", itemNTAccount.Name.ToString()) != 0
					&& cis.Compare("XRTUsers", itemNTAccount.Name.ToString()) != 0)
				{
					this.DataLink.AddDatabaseUser(this, itemNTAccount);
				}
			}
			catch(Exception e)
			{
				BLEDatabase.history.ErrorFormat(e, "The database user for the nt account {0} could not be added", (string) itemNTAccount.Name);
			}
		}

		protected override bool InitializeCollection()
		{
			remoteclient.CDComXDLO cDComXDLO = new remoteclient.CDComXDLO();
			remoteclient.IXDLOCOM iXDLOCOM = cDComXDLO.GetRemoteXDLO();

			remoteclient.IDataLinksGroup iDataLinksGroup = iXDLOCOM.GetDLGroups().Find((string) dataLink.DataLinksGroup.Name);

			if (iDataLinksGroup != null)
			{
				remoteclient.IDataLinks iDataLinks = iDataLinksGroup.GetDataLinks();
				if (iDataLinks != null)
				{
					remoteclient.IDataLink iDataLink = iDataLinks.Find((string) DataLink.Name);
					if (iDataLink != null)
					{
						remoteclient.IDBAccounts iDBAccounts = iDataLink.GetDBAccounts();
						if (iDBAccounts != null)
						{
							remoteclient.IDBAccount iDBAccount = iDBAccounts.Find((string) this.Name);
							remoteclient.IReferences iReferences = iDBAccount == null ? null : iDBAccount.GetReferences();
							if (iReferences != null)
							{
								for (int i=1; i<=iReferences.Count; i++)
								{
									remoteclient.INTAccount iNTAccount = iReferences[i];
									AddItem(BLEItemReference.GetInstance(this, iNTAccount));
								}
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Get the <code>BLEItemReference</code> corresponding to a nt account name.
		/// </summary>
		/// <param name="NTAccount">The nt account name.</param>
		/// <returns>The <code>BLEItemReference</code> reference.</returns>
		public BLEItemReference Find(string NTAccount)
		{
			return (BLEItemReference) GetItem(MibeVio.Types.BLEItem.GetKey(this, NTAccount));
		}

		# endregion actions

		# region conversions

		/// <summary>
		/// This converter creates a <code>DBAccount</code> from a <code>BLEItemDBAccount</code>.
		/// </summary>
		public static implicit operator DBAccount(BLEItemDBAccount itemDBAccount)
		{
			return new DBAccount((string) itemDBAccount.User, (string) itemDBAccount.Password, itemDBAccount.AuthorizationType)
				{
					IsDBA = "dba".Equals(itemDBAccount.Name.ToString(), StringComparison.OrdinalIgnoreCase)
				};
		}

        public class IsNotUsersDBAccount : IBLEActionCondition
        {
            #region IBLEActionCondition Membres

            public bool Check(IBLEItem item)
            {
                BLEItemDBAccount itemDBAccount = (BLEItemDBAccount)item;
                return CaseInsensitiveComparer.Default.Compare(itemDBAccount.Name.ToString(), "users") != 0;
            }

            #endregion
        }

		# endregion conversions

		# region IBLEItem membres

		event StateChangedHandler IBLEItem.StateChanged
		{
			add { StateChanged += value; }
			remove { StateChanged -= value; }
		}

		event DeletedHandler IBLEItem.Deleted
		{
			add { Deleted += value; }
			remove { Deleted -= value; }
		}

		void IBLEItem.Delete()
		{
			Delete();
		}

		# endregion IBLEItem membres
	}
}
