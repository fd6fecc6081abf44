/*
 * Holds all workgroups (data links groups) known to the remote XDLO object and adds action
 * conditions for creating groups. The single collection instance is registered in BLEDatabase
 * under its type name. InitializeCollection loads every remote group and subscribes to each
 * group's data link additions and removals, so DataLinksGroupChanged can report which group
 * changed. Add, MoveNTAccount and the lookups go through the remote object, and every change ends
 * with an Update commit.
 */
using System;
using remoteclient;
using MibeVio.Types;
using log4net;

namespace MibeVio.Database
{
    // Conditions
    public class IsAProductAvailable : IBLEActionCondition
    {
        ///<summary>
        /// Check if we can create a new model, return true if some model is available for installation.
        ///</summary>
        public bool Check(IBLEItem item)
        {
            // True only when AvailableProducts is not null, meaning at least one catalogue product
            // has no data link in the group yet.
            BLEItemDataLinksGroup dlg = (BLEItemDataLinksGroup)item;

            return dlg.DataLinks.AvailableProducts != null;
        }
    }
    public class IsDataLinksGroupCreationAllowed : IBLEActionCondition
    {
        ///<summary>
        /// Check if a new workgroup may be created, return true when running in database admin mode.
        ///</summary>
        public bool Check(IBLEItem item)
        {
            return BLEDatabase.GetInstance().isDBAdminMode;
        }
    }

    public class BLEItemDataLinksGroups : BLEItemCollection, IBLEItem
    {
        public event StateChangedHandler DataLinksGroupChanged;

        public const string ActionDatabaseAddDataLinksGroup = "WorkgroupCreation";

        /// <summary>
        /// The key comes from the type's full name, so BLEDatabase holds one instance of this
        /// collection.
        /// </summary>
        public static BLEItemKey GetKey()
        {
            return new BLEItemKey(typeof(BLEItemDataLinksGroups).FullName);
        }

        public static BLEItemDataLinksGroups GetInstance()
        {
            BLEDatabase database = BLEDatabase.GetInstance();
            BLEItemKey iKey = GetKey();

            BLEItemDataLinksGroups toRet = (BLEItemDataLinksGroups)database.GetItem(iKey);
            
            if(toRet == null)
            {
                toRet = new BLEItemDataLinksGroups(iKey);
                database.Register(toRet);
            }
            return toRet;
        }

        BLEItemDataLinksGroups(BLEItemKey key):base(key)
        {
        }

        protected override bool InitializeCollection()
        {
            try
            {
                // Loading DataLinks Groups from XDLO
                CDComXDLOClass comXDLO = new CDComXDLOClass();
                IXDLOCOM xdlocom = comXDLO.GetRemoteXDLO();

                IDataLinksGroups xdlo_dataLinksGroups = xdlocom.GetDLGroups();
            
                // Groups are indexed from 1 to Count. GetInstance reuses any group already
                // registered under that name.
                for(int i=1;i<=xdlo_dataLinksGroups.Count;i++)
                { 
                    BLEItemDataLinksGroup dlg = BLEItemDataLinksGroup.GetInstance(xdlo_dataLinksGroups[i].Name);
                    // One handler serves both events, since it only needs to know that the group's
                    // data links changed.
                    dlg.DataLinks.ItemAdded += new ItemAddedHandler(DataLinks_ItemAddedRemoved);
                    dlg.DataLinks.ItemRemoved += new ItemRemovedHandler(DataLinks_ItemAddedRemoved);
                    AddItem(dlg);
                }
            }			
            catch(System.Runtime.InteropServices.COMException)
            {
            }
            return true;
        }

        #region xDLO Access

        [BLEAction(ActionDatabaseAddDataLinksGroup, typeof(IsDataLinksGroupCreationAllowed))]
        [XDLOPermissionAttribute()]
        public BLEItemDataLinksGroup Add(string name)
        {
            BLEDatabase database = BLEDatabase.GetInstance();
            BLEItemKey iKey = BLEItem.GetKey(name);
            
            // Uses the same name-only key as BLEItemDataLinksGroup.GetInstance, so a registered
            // group with this name blocks creation.
            if (database.Contains(iKey))
            {
                throw new BLEDatabaseException(__BLEDatabaseExceptions._DataLinksGroupAlreadyExists);
            }
            
            CDComXDLOClass comXDLO = new CDComXDLOClass();
            IXDLOCOM xdlocom = comXDLO.GetRemoteXDLO();
            IDataLinksGroups xdlo_dataLinksGroups = xdlocom.GetDLGroups();

            BLEDatabase.history.InfoFormat("New Workgroup:{0}",name);
                    
            // The group is created on the remote side, then wrapped, subscribed and added locally,
            // and Update commits at the end.
            xdlo_dataLinksGroups.AddNew(name);
            BLEItemDataLinksGroup dlg = BLEItemDataLinksGroup.GetInstance(name);
            dlg.DataLinks.ItemAdded += new ItemAddedHandler(DataLinks_ItemAddedRemoved);
            dlg.DataLinks.ItemRemoved += new ItemRemovedHandler(DataLinks_ItemAddedRemoved);
            AddItem(dlg);

            comXDLO.Update(xdlocom);
            return dlg;
        }

	    /// <summary>
	    /// Runs only when someone subscribes, and items that are not data links are ignored. The
	    /// event carries the group the link belongs to, not the link itself.
	    /// </summary>
	    void DataLinks_ItemAddedRemoved(IBLEItem owner,IBLEItem item)
	    {
            if(this.DataLinksGroupChanged != null)
            {
                BLEItemDataLink dbi = item as BLEItemDataLink;
                if (dbi == null)
                    return;
                this.DataLinksGroupChanged(dbi.DataLinksGroup);
            }
	    }

        /// <summary>
        /// Return the BLEItemDataLinksGroup corresponding to theDataLinksGroupName-
        /// The Collection should be initialized to take affect.
        /// </summary>
        public BLEItemDataLinksGroup Find(string dataLinksGroupName)
        {
            CheckIsCollectionInitialized();

            BLEItemKey iKey = BLEItem.GetKey(dataLinksGroupName);
            BLEItemDataLinksGroup toRet = (BLEItemDataLinksGroup)GetItem(iKey);
            
            return toRet;
        }

        #region IsNTUserGrantedToWrite

        public bool IsNTUserGrantedToWrite(string NTAccount)
        {
            bool toRet = false;
            IDataLinksGroups dataLinkGroups = (new CDComXDLOClass()).GetRemoteXDLO().GetDLGroups();
            try
            {
                // A return value of 0 from the remote call means granted. Any other value, or an
                // exception in that call, gives false.
                toRet = dataLinkGroups.IsNTUserGrantedToWrite(NTAccount) != 0 ? false : true;
            }
            catch
            {
            }
            return toRet;
        }
        #endregion

        #region GetLoggedUserDataLinksGroup

        public BLEItemDataLinksGroup GetLoggedUserDataLinksGroup()
        {
            return GetLoggedUserDataLinksGroup(BLEDatabase.LoggedUserNTAccount);
        }

        /// <summary>
        /// Any failure, including no group for the account, gives null. So does a remote group that
        /// has no registered item.
        /// </summary>
        public BLEItemDataLinksGroup GetLoggedUserDataLinksGroup(string NTAccountName)
        {
            CheckIsCollectionInitialized();

            CDComXDLOClass comXDLO = new CDComXDLOClass();
            IXDLOCOM xdlocom = comXDLO.GetRemoteXDLO();
            IDataLinksGroups xdlo_dataLinksGroups = xdlocom.GetDLGroups();

            try
            {
                IDataLinksGroup idlg = xdlo_dataLinksGroups.GetByLoggedNTUser(NTAccountName);
                return (BLEItemDataLinksGroup)GetItem(BLEItem.GetKey(idlg.Name));
            }            
            catch
            {
            }
            return null;
        }
        #endregion

        #region MoveNTAccount

        /// <summary>
        /// Does nothing without a target group. An account already in the old group is moved as the
        /// same object. If there is none, a new account with access set to true is created in the
        /// target group. The remote move and Update follow the local change.
        /// </summary>
        public void MoveNTAccount(string user, BLEItemDataLinksGroup oldGroup, BLEItemDataLinksGroup newGroup)
        {
            if (newGroup == null)
                return;
            BLEItemNTAccount nta = null;

            if (oldGroup != null)
                nta = oldGroup.NTAccounts.Find(user);

            if (nta != null)
            {
                if (oldGroup != null)
                    oldGroup.NTAccounts.RemoveItem(nta);
                newGroup.NTAccounts.AddItem(nta);
                nta.DataLinksGroup = newGroup;
            }
            else
            {
                nta = newGroup.AddNTAccount(user, true);
                nta.DataLinksGroup = newGroup;
            }

            CDComXDLOClass comXDLO = new CDComXDLOClass();
            IXDLOCOM xdlocom = comXDLO.GetRemoteXDLO();
            xdlocom.GetDLGroups().MoveNTAccount(user, newGroup.Name.ToString());
            comXDLO.Update(xdlocom);
        }
        #endregion
        #endregion
    }
}
