/*
 * Keeps a collection of NT account items for one data-links group, or for all groups when the
 * group is null, with one instance per group held in the BLEDatabase registry.
 * InitializeCollection fetches the remote XDLO object and fills the collection by browsing the NT
 * accounts of the chosen group or of every group. Add first checks the registry for an account of
 * that name: a known account is added to this collection or moved to the target group, and an
 * unknown one is created remotely, committed with Update and added both here and to the global
 * collection. Find initializes the collection on demand and looks the account up by name.
 */
using System;


using MibeVio.Types;
using System.Reflection;
using log4net;

namespace MibeVio.Database
{
    public class BLEItemNTAccounts : BLEItemCollection, IBLEItem
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog log =
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Action name bound to the single-argument Add through its BLEAction attribute.
        /// </summary>
        public const string ActionDatabaseAddNTAccount = "AddUser";

        /// <summary>
        /// Group this collection is scoped to; null marks the global instance, whose
        /// InitializeCollection walks every remote group.
        /// </summary>
        BLEItemDataLinksGroup dataLinksGroup;

        #region METODOS ESTATICOS

        /// <summary>
        /// Private so instances are only built through GetInstance, which registers them and keeps
        /// one per key.
        /// </summary>
        private BLEItemNTAccounts(BLEItemKey key, BLEItemDataLinksGroup dataLinksGroup)
            : base(key)
        {
            // Every instance gets the same Name, the type's full name, so instances are told apart
            // by their key, not their name.
            Name = new BLEItemPropertyString(typeof(BLEItemNTAccounts).FullName);
            this.dataLinksGroup = dataLinksGroup;
        }

        /// <param name="dataLinksGroup"></param>
        /// <returns></returns>
        public static BLEItemNTAccounts GetInstance(BLEItemDataLinksGroup dataLinksGroup)
        {
            BLEDatabase bleDb = BLEDatabase.GetInstance();
            // The key combines the group and this type, so each group, and the null group, maps to
            // its own cached collection.
            BLEItemKey key = BLEItem.GetKey(dataLinksGroup, typeof(BLEItemNTAccounts));
            BLEItemNTAccounts item = (BLEItemNTAccounts)bleDb.GetItem(key);
            if (item == null)
            {
                item = new BLEItemNTAccounts(key, dataLinksGroup);
                // Registering the new item means later calls with the same group return this same
                // object.
                bleDb.Register(item);
            }
            return item;
        }

        public static BLEItemNTAccounts GetInstance()
        {
            // The global collection, keyed on a null group.
            return GetInstance(null);
        }
        #endregion

        #region METODOS PRIVADOS

        /// <param name="dataLinksGroup"></param>
        private void BrowseNTAccounts(remoteclient.IDataLinksGroup dataLinksGroup)
        {
            remoteclient.INTAccounts ntAccounts = dataLinksGroup.GetNTAccounts();

            // The remote collection is indexed from 1, so the loop runs from 1 up to Count
            // inclusive.
            for (int index = 1; index <= ntAccounts.Count; index++)
            {
                remoteclient.INTAccount ntAccount = ntAccounts[index];
                // Each remote account is wrapped with its own group item, resolved by the remote
                // group's name, plus its group flag and parent group.
                AddItem(BLEItemNTAccount.GetInstance(ntAccount.Name,
                                                     BLEItemDataLinksGroup.GetInstance(dataLinksGroup.Name),
                                                     ntAccount.IsNTGroup,
                                                     ntAccount.ParentNtGroup));
            }
        }
        #endregion

        #region IMPLEMENTACION DE LA INTERFAZ BLEItemCollection
        /// <returns></returns>
        override protected bool InitializeCollection()
        {
            remoteclient.CDComXDLOClass CDComXDLO = new remoteclient.CDComXDLOClass();
            remoteclient.IXDLOCOM pXDLO = CDComXDLO.GetRemoteXDLO();
            remoteclient.IDataLinksGroups pDLGs = pXDLO.GetDLGroups();

            // A scoped collection browses only its own group, matched by name on the remote side.
            if (DataLinksGroup != null)
            {
                remoteclient.IDataLinksGroup pDLGroupRef = pDLGs.Find(DataLinksGroup.Name);
                // If the remote group is not found, the collection stays empty and initialization
                // still reports success.
                if (pDLGroupRef != null)
                {
                    BrowseNTAccounts(pDLGroupRef);
                }
            }
            else
            {
                int nDLGs = pDLGs.Count;
                // Remote groups are also indexed from 1 here.
                for (int i = 1; i <= nDLGs; i++)
                {
                    remoteclient.IDataLinksGroup pDLGroupRef = (remoteclient.IDataLinksGroup)pDLGs[i];
                    BrowseNTAccounts(pDLGroupRef);
                }
            }
            // Always reports success; errors from the remote calls surface only as exceptions.
            return true;
        }
        public BLEItemDataLinksGroup DataLinksGroup
        {
            get
            {
                return dataLinksGroup;
            }
        }

        #endregion
        #region OPERACIONES DE NEGOCIO

        /// <param name="name"> </param>
        /// <param name="access"> </param>
        /// <returns></returns>
        [BLEAction(ActionDatabaseAddNTAccount, typeof(BLEItemNTAccountsIsNotGlobal))]
        [XDLOPermission]
        public BLEItemNTAccount Add(string name, bool access)
        {
            // Adds a user account, not a group, to this collection's own group, through the
            // overload below.
            return Add(name, access, DataLinksGroup.Name);
        }

        public BLEItemNTAccount Add(string name, bool access, string datalinksgroup_name)
        {
            return Add(name, access, datalinksgroup_name, false);
        }


        public BLEItemNTAccount Add(string name, bool access, string datalinksgroup_name, bool ntgroup)
        {
            CheckIsCollectionInitialized();
            BLEItemNTAccount newNTAccount = null;

            BLEDatabase bleDb = BLEDatabase.GetInstance();
            CheckIsCollectionInitialized();

            // The key is built from the type and the name only, so an account name is treated as
            // unique across all groups.
            if (bleDb.Contains(BLEItem.GetKey(typeof(BLEItemNTAccount), name)))
            {
                newNTAccount = BLEDatabase.GetInstance().NTAccounts.Find(name);

                BLEItemDataLinksGroup pDataLinksGroup =
                    BLEItemDataLinksGroups.GetInstance().Find(datalinksgroup_name);

                // An existing account is reused: added here if its group is the target and the
                // group's collection lacks it, otherwise moved to the target group.
                if (newNTAccount != null && pDataLinksGroup != null)
                {
                    //Si está en el mismo grupo
                    if (newNTAccount.DataLinksGroup == pDataLinksGroup)
                    {
                        //Registro la cuenta si todavía no está en este grupo.
                        if (!pDataLinksGroup.NTAccounts.Contains(newNTAccount.Key))
                        {
                            //Registro en la colección actual la cuenta NT.
                            AddItem(newNTAccount);
                        }
                    }
                    else    //Muevo la cuenta al nuevo grupo.
                    {
                        newNTAccount.MoveNTAccount(pDataLinksGroup);
                    }

                    return newNTAccount;
                }

                // Reached when the name is registered but either the account or the target group
                // cannot be found by name.
                throw new BLEDatabaseException(__BLEDatabaseExceptions._NTAccountAlreadyExists);
            }

            remoteclient.CDComXDLOClass CDComXDLO = new remoteclient.CDComXDLOClass();
            remoteclient.IXDLOCOM pXDLO = CDComXDLO.GetRemoteXDLO();
            remoteclient.IDataLinksGroups pDLGs = pXDLO.GetDLGroups();
            BLEItemDataLinksGroup mngDLGroup = BLEItemDataLinksGroup.GetInstance(datalinksgroup_name);
            // The remote group is looked up by the same name used for the local group item.
            remoteclient.IDataLinksGroup pDLGroupRef = pDLGs.Find(datalinksgroup_name);


            // If the remote group is missing, nothing is created and newNTAccount stays null.
            if (pDLGroupRef != null)
            {
                remoteclient.INTAccounts ntaccounts = pDLGroupRef.GetNTAccounts();

                // The ntgroup flag picks between creating an NT group and creating a single
                // account.
                if (ntgroup)
                {
                    ntaccounts.AddNewGroup(name, access);
                }
                else
                {
                    ntaccounts.AddNew(name, access);
                }
                remoteclient.INTAccount myntaccount = ntaccounts.Find(name);
                newNTAccount = BLEItemNTAccount.GetInstance(name, mngDLGroup, ntgroup);
                AddItem(newNTAccount);
            }

            // Update receives the same XDLO object whose account collection was just changed.
            CDComXDLO.Update(pXDLO);
            //Tambien actualizamos esta colección.
            GetInstance().CheckIsCollectionInitialized();
            GetInstance().AddItem(newNTAccount);

            return newNTAccount;

        }


        /// <summary>
        /// Uses the same type-and-name key that Add checks, so it finds accounts registered by
        /// either path.
        /// </summary>
        public BLEItemNTAccount Find(string name)
        {
            BLEDatabase pDatabase = BLEDatabase.GetInstance();
            CheckIsCollectionInitialized();
            return (BLEItemNTAccount)GetItem(BLEItem.GetKey(typeof(BLEItemNTAccount), name));
        }
        #endregion

        #region INTERFACE IBLEITEM

        /// <summary>
        /// The explicit interface events and Delete forward to the inherited members.
        /// </summary>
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
        #endregion
    }
}
