/*
 * Holds the registered collection of all Fentelin tables, one BLEItemFentelinTable per XC_TABLES
 * row, loaded when the collection is built. Import reads a file through BLEFentelin, then reloads
 * the table info collection and this one; Export only writes through BLEFentelin. IsNotRibsTable
 * is an action condition on table info items.
 */
using System;
using System.Reflection;

using MibeVio.Types;
using UMAPILib;

namespace MibeVio.Fentelin
{
	/// <summary>
	/// Summary description for BLEItemFentelinTableCollection.
	/// </summary>
	public class BLEItemFentelinTableCollection : BLEItemCollection, IBLEItem
	{
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public const string ActionFentelinAddTable = "FentelinAddTable";
		public const string ActionFentelinImport = "FentelinImport";
		public const string ActionFentelinExport = "FentelinExport";

        public static BLEItemKey GetKey()
        {
            return new BLEItemKey(typeof(BLEItemFentelinTableCollection).FullName);
        }

		public static BLEItemFentelinTableCollection GetInstance()
		{
			BLEFentelin ble = BLEFentelin.GetInstance();
            BLEItemKey key = GetKey();
			BLEItemFentelinTableCollection iTableCollection = (BLEItemFentelinTableCollection) ble.GetItem( key );

			if (iTableCollection == null)
			{
				iTableCollection = new BLEItemFentelinTableCollection(key);
				ble.Register(iTableCollection);
			}
			return iTableCollection;
		}
		
		private BLEItemFentelinTableCollection(BLEItemKey key) : base(key)
		{
			LoadItems();
		}

		private void LoadItems()
		{
            System.Data.DataTable xcTables = BLEFentelin.GetInstance().DSFentelin.Tables["XC_TABLES"];
			foreach( System.Data.DataRow row in xcTables.Rows )
			{
				// ID_TABLE is converted to int and NOM is cast to string, so a DBNull NOM throws.
				// Tables already registered under that name are reused.
				AddItem(BLEItemFentelinTable.GetInstance(Convert.ToInt32( row["ID_TABLE"] ), (string) row["NOM"] ) );
			}
		}
		
		public void Reload()
		{
			DeleteItems();
			LoadItems();
		}

		public BLEItemFentelinTable GetTable( int id )
		{
			// Linear search that returns the first table with the id, or null.
			foreach( BLEItemFentelinTable table in this )
			{ 
				if ( table.ID == id )
					return table;
			}
			return null;
		}

		public BLEItemFentelinTable GetTable( string name )
		{
			foreach (BLEItemFentelinTable table in this)
			{ 
				if ( (string) table.Name == name)
					return table;
			}
			return null;
		}

        [BLEAction(ActionFentelinImport)]
        [UMAPIPermissionAttribute(602)]
        public void Import(string file)
        {
            log.InfoFormat("Import file {0}", file);

            BLEFentelin.GetInstance().Import(file);
            // Table info is reloaded first, so tables created by Reload look up fresh info in
            // their constructors.
            BLEFentelin.GetInstance().TableInfoCollection.Reload();
            Reload();
        }

        [BLEAction(ActionFentelinExport)]
        [UMAPIPermissionAttribute(602)]
        public void Export(string file)
        {
            log.InfoFormat("Export file {0}", file);
            BLEFentelin.GetInstance().Export(file);
        }

        public void Refresh()
        {
            // Each table refreshes its mappings before the XC_TABLES rows are added again.
            foreach (BLEItemFentelinTable table in this)
                table.Refresh();
            LoadItems();
        }
    }

    public class IsNotRibsTable : IBLEActionCondition
    {
        public bool Check(MibeVio.Types.IBLEItem item)
        {
            // Throws InvalidCastException for items that are not table info. The comparison with
            // "RIBs" is exact and case-sensitive.
            BLEItemFentelinTableInfo tableInfo = (BLEItemFentelinTableInfo)item;
            return ("RIBs" != tableInfo.Name.ToString());
        }
    }
}
