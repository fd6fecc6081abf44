using System;
using System.Collections;
using System.Windows.Forms;

using remoteclient;

using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// This class manage a <code>BLEItemNTAccount</code> object.
	///	<p>It's the graphical single item component.
	/// </summary>
	public class BLEItemNTAccount : BLEItemCollection, IBLEItem
	{
		# region statics
		/// <summary>
		/// This is the only interface which can create a new instance for <code>BLEItemNTAccount</code>.
		/// <p>The singleton if necessary and stored in the memory database.
		/// The new instance is also registered in the memory database.
		/// </summary>
		/// <param name="_name">Name of the nt account</param>
		/// <param name="_dataLinksGroup">The data links group containing this nt account</param>
		/// <param name="_isNtGroup">True it is an nt group false if it is an nt user</param>
		/// <returns>The singleton <code>BLEItemNTAccount</code>.</returns>
		public static BLEItemNTAccount GetInstance(string _name, BLEItemDataLinksGroup _dataLinksGroup, bool _isNtGroup)
		{
			return GetInstance(_name, _dataLinksGroup, _isNtGroup, "");
		}

		/// <summary>
		/// This is the only interface which can create a new instance for <code>BLEItemNTAccount</code>.
		/// <p>The singleton if necessary and stored in the memory database.
		/// The new instance is also registered in the memory database.
		/// </summary>
		/// <param name="_name">Name of the nt account</param>
		/// <param name="_dataLinksGroup">The data links group containing this nt account</param>
		/// <param name="_isNtGroup">True it is an nt group false if it is an nt user</param>
		/// <param name="_parentNtGroup">The nt account owner of this account</param>
		/// <returns>The singleton <code>BLEItemNTAccount</code>.</returns>
		public static BLEItemNTAccount GetInstance(string _name, BLEItemDataLinksGroup _dataLinksGroup, bool _isNtGroup, string _parentNtGroup)
		{
			// get this singleton from the memory database
			BLEDatabase database = BLEDatabase.GetInstance();

			BLEItemKey key = GetKey(typeof(BLEItemNTAccount), _name);
			BLEItemNTAccount itemNTAccount = (BLEItemNTAccount)database.GetItem(key);

			// if the singleton is not in the database
			if(itemNTAccount == null)
			{
				// create a new instance and register it
				itemNTAccount = new BLEItemNTAccount(key, _name, _dataLinksGroup, _isNtGroup, _parentNtGroup);
				database.Register(itemNTAccount);
			}

			// return the singleton
			return itemNTAccount;
		}

		# endregion statics

		/// <summary>
		/// This is the name of the DBA group.
		/// </summary>
		public const string XRTDBADMINS = "XRTDBAdministrators";

		/// <summary>
		/// This is the name of the groupe gathering all other users.
		/// </summary>
		public const string XRTUSERS = "XRTUsers";
		
		// Actions
		public const string ActionDatabaseDeleteNTAccount = "DatabaseDeleteNTAccount";
		public const string ActionDatabaseMoveNTAccount = "DatabaseMoveNTAccount";
		

		# region instance variables

		/// <summary>
		/// This is the DataLinksGroup which contain this nt account.
		/// </summary>
		private BLEItemDataLinksGroup dataLinksGroup;

		/// <summary>
		/// The name of the dataLinksGroup, updated when the dataLinksGroup is updated.
		/// </summary>
		private BLEItemPropertyString dataLinksGroupName;

		/// <summary>
		/// True if it is an ntGroup false if it is an ntUser.
		/// </summary>
		private bool isNtGroup;

		/// <summary>
		/// If it is an nt user, it is the owner of this user.
		/// </summary>
		private BLEItemPropertyString parentNtGroup;
		# endregion instance variables

		# region singleton

		/// <summary>
		/// The constructor use an unique key
		/// associated to this <code>BLEItemNTAccount</code>
		/// because the key is also used to register it in the database.
		/// </summary>
		/// <param name="_key">Unique key</param>
		/// <param name="_dataLinksGroup">The data links group containing this nt account</param>
		/// <param name="_isNtGroup">True it is an nt group false if it is an nt user</param>
		/// <param name="_parentNtGroup">The nt account owner of this account</param>
		private BLEItemNTAccount(BLEItemKey _key, string _name, BLEItemDataLinksGroup _dataLinksGroup, bool _isNtGroup, string _parentNtGroup)
			: base(_key)
		{
			this.Name = new BLEItemPropertyString(_name.ToUpper());
			this.dataLinksGroup = _dataLinksGroup;
			this.dataLinksGroupName = new BLEItemPropertyString((string) this.dataLinksGroup.Name);
			this.isNtGroup = _isNtGroup;
			this.parentNtGroup = new BLEItemPropertyString(_parentNtGroup.ToUpper());
		}


		# endregion singleton

		# region actions

		public BLEItemPropertyString DataLinksGroupName
		{
			get { return this.dataLinksGroupName; }

		}
		
		/// <summary>
		/// Get the datalinksgroup where is this nt account.
		/// </summary>
		public BLEItemDataLinksGroup DataLinksGroup
		{
			get { return this.dataLinksGroup; }
			set 
			{
				this.dataLinksGroup = value;
				this.dataLinksGroupName.Text = (string) this.dataLinksGroup.Name;
			}
		}

		/// <summary>
		/// Get if this is a nt group.
		/// </summary>
		public bool IsNtGroup
		{
			get { return this.isNtGroup; }
		}

		/// <summary>
		/// Get the parent nt group.
		/// </summary>
		public BLEItemPropertyString ParentNtGroup
		{
			get { return this.parentNtGroup; }
		}

		[BLEAction(ActionDatabaseDeleteNTAccount, typeof(IsRemovingNTAccountAllowed))]
		[XDLOPermission]
		public void Remove()
		{
			//remove reference to dbaccounts
			foreach (BLEItemDataLinksGroup dataLinksGroup in BLEItemDataLinksGroups.GetInstance())
			{
				foreach (BLEItemDataLink dataLink in dataLinksGroup.DataLinks)
				{
					foreach (BLEItemDBAccount dbAccount  in dataLink)
					{
						BLEItemReference reference = dbAccount.Find((string) this.Name);
						if (reference != null)
						{
							reference.Delete();
						}
					}
				}
			}

			//if this is an nt group, remove child nt members if not equal to the logged in user
			if (isNtGroup)
			{
				ArrayList childNTAccounts = new ArrayList();
				foreach (BLEItemNTAccount itemNTAccount in BLEItemNTAccounts.GetInstance())
				{
					int isValueParent = new CaseInsensitiveComparer().Compare(itemNTAccount.ParentNtGroup.ToString(), this.Name.ToString());
					if (isValueParent == 0 && new IsNotTheLoggedUser().Check(itemNTAccount))
					{
						childNTAccounts.Add(itemNTAccount);
					}
				}

				foreach (object o in childNTAccounts) 
				{
					((BLEItemNTAccount)o).Remove();
				}
			}
			
			//remove from xdlo
			CDComXDLO cDComXDLO = new CDComXDLO();
			IXDLOCOM iXDLOCOM = cDComXDLO.GetRemoteXDLO();	
			BLEDatabase bleDatabase = BLEDatabase.GetInstance();
			IDataLinksGroup iDataLinksGroup = iXDLOCOM.GetDLGroups().Find((string) dataLinksGroup.Name);
			if (iDataLinksGroup != null)
			{
				iDataLinksGroup.GetNTAccounts().Remove((string) this.Name);
				Delete();
			}

			cDComXDLO.Update(iXDLOCOM);
		}

        protected override bool InitializeCollection()
		{
			remoteclient.CDComXDLO cDComXDLO = new remoteclient.CDComXDLO();
			remoteclient.IXDLOCOM iXDLOCOM = cDComXDLO.GetRemoteXDLO();

			remoteclient.IDataLinksGroups iDataLinksGroups = iXDLOCOM.GetDLGroups();
			remoteclient.IDataLinksGroup iDataLinksGroup = iDataLinksGroups.Find((string) dataLinksGroup.Name);

			if (iDataLinksGroup != null)
			{
				remoteclient.IDataLinks iDataLinks = iDataLinksGroup.GetDataLinks();
				if (iDataLinks != null)
				{				
					for (int cptDataLink = 1; cptDataLink <= iDataLinks.Count; cptDataLink++)
					{
						remoteclient.IDataLink iDataLink = iDataLinks[cptDataLink];
						remoteclient.IDBAccounts iDBAccounts = iDataLink.GetDBAccounts();
						if (iDBAccounts != null)
						{
							for (int cptDBAccount = 1; cptDBAccount <= iDBAccounts.Count; cptDBAccount++)
							{
								remoteclient.IDBAccount iDBAccount = iDBAccounts[cptDBAccount];
								remoteclient.IReferences iReferences = iDBAccount.GetReferences();
								if (iReferences != null)
								{
									for (int cptReference = 1; cptReference <= iReferences.Count; cptReference++)
									{
										remoteclient.INTAccount iNTAccount = iReferences[cptReference];
										int returnValue = new CaseInsensitiveComparer().Compare(iNTAccount.Name, this.Name.ToString());
										if (returnValue == 0)
										{
											//get the datalink
											BLEItemDataLinksGroup itemDataLinksGroup = BLEItemDataLinksGroup.GetInstance((string) dataLinksGroup.Name);
											if (itemDataLinksGroup == null) break;
											BLEItemDataLinks itemDataLinks = itemDataLinksGroup.DataLinks;

											cDComXDLO.DataLinkIncreaseSecurity(iDataLink);
											BLEItemDataLink itemDataLink = BLEItemDataLink.GetInstance(itemDataLinks, iDataLink);
											if (itemDataLink == null) break;
											itemDataLinks.AddItem(itemDataLink);

											cDComXDLO.DBAccountIncreaseSecurity(iDBAccount);
											BLEItemDBAccount itemDBAccount = BLEItemDBAccount.GetInstance(itemDataLink, iDBAccount.Name, iDBAccount.User, iDBAccount.Password, iDBAccount.AuthorizationType);
											if (itemDBAccount == null) break;
											itemDataLink.AddItem(itemDBAccount);

											AddItem(BLEItemReference.GetInstance(itemDBAccount, iNTAccount));
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			return true;
		}

		[BLEAction(ActionDatabaseMoveNTAccount, typeof(IsMovingNTAccountAllowed))]
		[XDLOPermission]
		public void MoveNTAccount(BLEItemDataLinksGroup newGroup)
		{
			BLEItemDataLinksGroups.GetInstance().MoveNTAccount((string) this.Name, dataLinksGroup, newGroup);

			ClearCollection();
			InitializeCollection();
		}

		public void AddReference(BLEItemDBAccount dbAccount, remoteclient.INTAccount ntAccount)
		{
			AddItem(BLEItemReference.GetInstance(dbAccount, ntAccount));
		}

		# endregion actions

		# region statics

		private static string admins;
		public static string ADMINS
		{
			get
			{
				if (admins == null)
				{
					CDComXDLO cDComXDLO = new remoteclient.CDComXDLO();
					remoteclient.IXDLOCOM iXDLOCOM = cDComXDLO.GetRemoteXDLO();
					admins = iXDLOCOM.LocalAdministratorsGroupName;
				}
				return admins;
			}
		}

		# endregion statics

		#region IBLEItem interface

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

		#endregion //IBLEItem interface
	}
}
