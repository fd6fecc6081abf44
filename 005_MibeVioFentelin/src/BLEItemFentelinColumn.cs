/*
 * Represents one column of a Fentelin table as a registered BLE item. It also holds
 * BLEItemFentelinField, the per-column value that a mapping carries. Instances come only from
 * GetInstance, which returns the item already registered under the table-and-name key or creates
 * and registers a new one. Rename writes NAME_COL of the matching XC_DICO row to the database;
 * only after that succeeds does it update the in-memory name and the field names in the owning
 * table's mappings.
 */
using System;

using MibeVio.Types;
using UMAPILib;

namespace MibeVio.Fentelin
{
    /// <summary>
    /// Summary description for BLEItemFentelinColumn.
    /// </summary>
    public class BLEItemFentelinColumn : BLEItem
	{
        /// <summary>
        /// Column id, used together with the table id to find this column's row in XC_DICO.
        /// </summary>
        private int id;
        private ColumnType columnType;
        private int tableId;

        public event StateChangedHandler StateChanged;

        /// <summary>
        /// The key combines only the table id and the column name, so id and column type play no
        /// part. Two calls with the same table and name share one instance.
        /// </summary>
        public static BLEItemKey GetKey( int tableId, string column_name )
        {
            return new BLEItemKey( typeof(BLEItemFentelinTableInfo).FullName + "." + tableId.ToString() + "." + column_name );
        }

        /// <summary>
        /// When an item is already registered for the key, the id and columnType passed here are
        /// ignored and the existing item is returned unchanged.
        /// </summary>
        public static BLEItemFentelinColumn GetInstance( int tableId, int id, string name, ColumnType columnType )
		{
			BLEFentelin ble = BLEFentelin.GetInstance();
            ble.TableInfoCollection.GetTableInfo(tableId);
            BLEItemKey key = GetKey( tableId, name );
            BLEItemFentelinColumn iFentelinColumn = (BLEItemFentelinColumn) ble.GetItem( key );
            if (iFentelinColumn == null)
            {
                iFentelinColumn = new BLEItemFentelinColumn( key, tableId, id, name, columnType );
                ble.Register(iFentelinColumn);
            }
			return iFentelinColumn;
		}

        private BLEItemFentelinColumn(BLEItemKey key, int tableId, int id, string name, ColumnType columnType ) : base(key)
        {
            this.tableId = tableId;
            this.id = id;
            Name = new BLEItemPropertyString( name );
            this.columnType = columnType;
        }

        /// <summary>
        /// Looked up from the table info collection on every read rather than cached.
        /// </summary>
        public BLEItemFentelinTableInfo TableInfo
        {
            get
            { 
                return BLEFentelin.GetInstance().TableInfoCollection.GetTableInfo(tableId);
            }
        }

        public int ID
        {
            get
            {
                return id;
            }
        }

        public ColumnType ColumnType
        {
            get
            {
                return columnType;
            }
        }

        public const string ActionFentelinRenameColumn = "FentelinRenameColumn";
       
        [BLEAction( ActionFentelinRenameColumn )]
        [UMAPIPermissionAttribute( 602 )]
        public void Rename( string name )
        {
            // When the name is unchanged nothing happens and StateChanged is not raised.
            if ( !Name.Equals( name ) )
            { 
                System.Data.DataTable xcDico = BLEFentelin.GetInstance().DSFentelin.Tables["XC_DICO"];
                string filter = string.Format("{0}={1} AND {2}={3}", "ID_TABLE", TableInfo.ID, "ID_COL", id );
                System.Data.DataRow[] rows = xcDico.Select(filter);
                // Captured before the row and Name change, so the table can still find mapping
                // fields that carry the old name.
                string oldName = (string) Name;
                // The row is written only when exactly one XC_DICO row matches. With zero or
                // several matches nothing is saved, yet StateChanged still fires below.
                if ( rows != null && rows.GetLength(0) == 1)
                {
                    rows[0]["NAME_COL"] = name;
                    try
                    {
                        System.Data.Common.DbConnection conn = UMAPIConnection.CreateAndOpenDbConnection( "" , "", true );
                        try
                        {
                            // GetChanges sends only the rows pending in XC_DICO, and AcceptChanges
                            // then marks them saved so they are not sent again.
                            System.Data.DataTable changes = xcDico.GetChanges();
                            if (changes != null)
                            {
                                DbDataAdapterXC_DICO xcDicoAdapter = new DbDataAdapterXC_DICO( conn );
                                xcDicoAdapter.Update(changes);
                                xcDico.AcceptChanges();
                            }
                        }
                        finally
                        {
                            conn.Close();
                        }
                        // Reached only when the database update did not throw, so the in-memory
                        // name follows the stored one.
                        Name.Text = name;

                        BLEItemFentelinTable table = TableInfo.Table;
                        if ( table != null )
                            table.RenameColumn( oldName, this );
                    }
                    catch( System.Data.Common.DbException e )
                    { 
                        throw e;
                    }
                }
                if ( StateChanged != null )
                    StateChanged(this);
            }
        }

        public const string ActionFentelinDeleteColumn = "FentelinDeleteColumn";
 
        [BLEAction( ActionFentelinDeleteColumn)]
        [UMAPIPermissionAttribute( 602 )]
        public void Remove()
        {
            // The table info deletes the column by its current name before this item unregisters
            // itself with Delete.
            BLEItemFentelinTableInfo tableInfo = TableInfo;
            if ( tableInfo != null )
                tableInfo.DeleteColumn( (string) Name );

            Delete();
        }
    }

    /// <summary>
    /// Mutable holder of one mapping value: column name, text value and column type. Mapping and
    /// table code edit these objects in place, so a rename or update is seen by every holder of the
    /// same field.
    /// </summary>
    public class BLEItemFentelinField
    {
        private string columnName;
        private string value;
        private ColumnType columnType;

        public BLEItemFentelinField( string columnName, string value, ColumnType columnType )
        {
            this.columnName = columnName;
            this.value = value;
            this.columnType = columnType;
        }

        public string ColumnName 
        {
            get
            {
                return columnName;
            }
            set
            {
                columnName = value;
            }
        }

        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        public ColumnType ColumnType
        {
            get
            {
                return columnType;
            }
            set
            {
                columnType = value;
            }
        }
    
    }
}
