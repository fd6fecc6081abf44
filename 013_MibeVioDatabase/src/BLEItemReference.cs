/*
 * Represents the link between a database account and an NT account, cached in the BLEDatabase
 * registry under a key built from the database account and the NT account's name. Remove walks the
 * remote tree from data-links group to data link, database account and references, deletes the
 * reference by name and commits with Update. It then deletes the local item and tells the owning
 * data-links group that the reference was removed.
 */
using System.Collections.Generic;

using MibeVio.Types;
using System.ServiceProcess;
using System.Data.SqlClient;
using log4net;
using System.Reflection;

namespace MibeVio.Database
{
    public class BLEItemReference : BLEItem, IBLEItem
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog log =
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region CONSTANTES

        /// <summary>
        /// Action name bound to Remove through its BLEAction attribute.
        /// </summary>
        public const string ActionDatabaseDeleteReference = "DatabaseDeleteReference";
        #endregion

        private remoteclient.INTAccount ntAccount;
        private BLEItemDBAccount dbAccount;

        #region METODOS ESTATICOS

        public static BLEItemReference GetInstance(BLEItemDBAccount dbAccount,
                                                   remoteclient.INTAccount ntAccount)
        {
            BLEDatabase bleDb = BLEDatabase.GetInstance();
            // The same database account and NT account name always yield the same key, so repeated
            // calls return the cached item.
            BLEItemKey key = BLEItem.GetKey(dbAccount, ntAccount.Name);
            BLEItemReference item = (BLEItemReference)bleDb.GetItem(key);
            if (item == null)
            {
                item = new BLEItemReference(key, dbAccount, ntAccount);
                bleDb.Register(item);
            }
            return item;
        }
        #endregion

        #region CONSTRUCTORS AND DESTRUCTOR

        /// <param name="key"></param>
        /// <param name="dbAccount"></param>
        /// <param name="ntAccount"></param>
        private BLEItemReference(BLEItemKey key,
            BLEItemDBAccount dbAccount, remoteclient.INTAccount ntAccount)
            : base(key)
        {
            this.ntAccount = ntAccount;
            this.dbAccount = dbAccount;
            // The NT account's name becomes the item's Name, which Remove later uses to find the
            // reference on the remote side.
            Name = new BLEItemPropertyString(ntAccount.Name);
        }

        #endregion

        #region PROPIEDADES

        public BLEItemDBAccount DBAccount
        {
            get
            {
                return dbAccount;
            }
        }
        #endregion

        #region IMPLEMENTACION DE LA INTERFAZ BLEITEM
		#endregion

        #region OPERACIONES DE NEGOCIO

        [BLEAction(ActionDatabaseDeleteReference)]
        [XDLOPermission()]
        public void Remove()
        {
            remoteclient.CDComXDLOClass CDComXDLO = new remoteclient.CDComXDLOClass();
            remoteclient.IXDLOCOM pXDLO = CDComXDLO.GetRemoteXDLO();

            BLEDatabase pDatabase = BLEDatabase.GetInstance();

            remoteclient.IDataLinksGroups pDLGs = pXDLO.GetDLGroups();
            // The remote path is located purely by names taken from the local database account and
            // its data link and group.
            remoteclient.IDataLinksGroup pDLGroupRef = pDLGs.Find(this.DBAccount.DataLink.DataLinksGroup.Name);

            // Each level is checked for null; if any is missing, the remote removal and Update are
            // skipped.
            if (pDLGroupRef != null)
            {
                remoteclient.IDataLinks pDLinks =
                    pDLGroupRef.GetDataLinks();
                if (pDLinks != null)
                {
                    remoteclient.IDataLink pDataLink = pDLinks.Find(this.DBAccount.DataLink.Name);
                    if (pDataLink != null)
                    {
                        remoteclient.IDBAccounts pDBAccs = pDataLink.GetDBAccounts();
                        if (pDBAccs != null)
                        {
                            remoteclient.IDBAccount pDBAcc = pDBAccs.Find(this.DBAccount.Name);
                            if (pDBAcc != null)
                            {
                                remoteclient.IReferences pReferences = pDBAcc.GetReferences();
                                if (pReferences != null)
                                {
                                    // Only this one reference is removed, and Update runs right
                                    // after to commit the change.
                                    pReferences.Remove(Name.ToString());
                                    CDComXDLO.Update(pXDLO);
                                }
                            }
                        }
                    }
                }
            }

            // The local item is deleted and the group notified whether or not the remote removal
            // happened.
            Delete();
            dbAccount.DataLink.DataLinksGroup.ProcessReferenceRemoved(this);

        }

        #endregion
    }
}
