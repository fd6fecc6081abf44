/*
 * Represents one Fentelin table as a BLE item collection whose items are the table's mappings,
 * read from XC_FENTELIN rows when first used. Name and Description come from the table's info
 * item; its StateChanged is forwarded and its Deleted event deletes this table. RecordChanges is
 * the shared save step for XC_FENTELIN, used by AddMapping, DeleteMapping and the mappings'
 * Update. AddColumn, RenameColumn and DeleteColumn keep loaded mappings' fields in step with the
 * columns and do nothing before initialization, because GetFields builds fields from the current
 * columns at load.
 */
using System;

using MibeVio.Types;
using UMAPILib;

namespace MibeVio.Fentelin
{
	/// <summary>
	/// Summary description for BLEItemFentelinTable.
	/// </summary>
	public class BLEItemFentelinTable : BLEItemCollection, IBLEItem
	{
		private int id;
		private int state;
		
		private BLEItemFentelinTableInfo tableInfo = null;

		public event StateChangedHandler StateChanged;

		public const string ActionFentelinRecordValues = "FentelinRecordValues";

        /// <summary>
        /// Keyed by name only, so GetInstance ignores the id when a table of that name is already
        /// registered.
        /// </summary>
        public static BLEItemKey GetKey(string table_name)
        {
            return new BLEItemKey(typeof(BLEItemFentelinTable).FullName + "." + table_name);
        }

		public static BLEItemFentelinTable GetInstance( int id, string name )
		{
			BLEFentelin ble = BLEFentelin.GetInstance();
            BLEItemKey key = GetKey(name);
			BLEItemFentelinTable iTable = (BLEItemFentelinTable) ble.GetItem( key );
			
			if (iTable == null)
			{
                iTable = new BLEItemFentelinTable( key, id, name );
                ble.Register(iTable);
			}

			return iTable;
		}

		private BLEItemFentelinTable(BLEItemKey key, int id, string name) : base(key)
		{
			this.id = id;
			// The table info is fetched once by id and kept. Its events drive this table's change
			// notifications and deletion.
			tableInfo = BLEFentelin.GetInstance().TableInfoCollection.GetTableInfo(id);
			tableInfo.StateChanged += new StateChangedHandler( tableInfo_StateChanged );
            tableInfo.Deleted += new DeletedHandler(tableInfo_Deleted);
		}

		private void tableInfo_StateChanged( MibeVio.Types.IBLEItem item )
		{
			if ( StateChanged != null )
				StateChanged(this);
		}

		private void tableInfo_Deleted( MibeVio.Types.IBLEItem item )
		{
			Delete();
		}

		public BLEItemPropertyString Name
		{
			get
			{
				return tableInfo.Name;
			}
		}

		public int ID
		{
			get
			{
				return id;
			}
		}

		public BLEItemPropertyString Description
		{
			get
			{
                return tableInfo.Description;
			}
		}

		public int State
		{
			get
			{
				return state;
			}
		}

        public BLEItemFentelinTableInfo TableInfo
        {
            get
            {
                return tableInfo;
            }
        }

		protected override bool InitializeCollection()
		{
			System.Data.DataTable xcFentelin = BLEFentelin.GetInstance().DSFentelin.Tables["XC_FENTELIN"];
			if ( TableInfo != null)
			{
				// Creates one mapping per row whose ID_TABLE equals this ID, keyed by its raw
				// INPUT text. Without table info the collection stays empty but still counts as
				// initialized.
				System.Data.DataRow [ ]rows = xcFentelin.Select( string.Format("{0} = {1}", "ID_TABLE", ID));
				foreach( System.Data.DataRow row in rows )
				{
					string inputKey = GetDataColumn(row["INPUT"]);					
					BLEItemFentelinField [ ] fields = GetFields(row);
					BLEItemFentelinMapping iMapping = BLEItemFentelinMapping.GetInstance(this, inputKey, fields);
					AddItem( iMapping );
				}
			}
			return true;
		}

		private string GetDataColumn( object datacolumn )
		{
			// DBNull becomes an empty string; any other value is cast to string.
			return ( !Convert.IsDBNull( datacolumn) ? (string) datacolumn : "" );
		}

		private BLEItemFentelinField [ ] GetFields( System.Data.DataRow row )
		{
			BLEItemFentelinField [ ] fields = new BLEItemFentelinField[TableInfo.Columns.Count];

			string input = GetDataColumn( row["INPUT"] );
			string output = GetDataColumn( row["OUTPUT"] );
			// INPUT and OUTPUT hold '|'-separated values in column order. Example: INPUT "a|b" and
			// OUTPUT "x" with columns In A, Out X, In B, Out Y give A=a, X=x, B=b and Y empty.
			string [ ] inputFields = input.Split( "|".ToCharArray() );
			string [ ] outputFields = output.Split( "|".ToCharArray() );
			int indexInput = 0;
			int indexOutput = 0;
			for( int i = 0; i < TableInfo.Count; i++ )
			{
				BLEItemFentelinColumn iColumn = (BLEItemFentelinColumn) TableInfo[i];
				
				string value = "";
				if ( iColumn.ColumnType == MibeVio.Fentelin.ColumnType.Input )
				{
					// Missing pieces leave the value empty, and surplus pieces are ignored.
					if ( indexInput < inputFields.GetLength(0) )
						value = inputFields[indexInput++];
				}
				else
				{
					if ( indexOutput < outputFields.GetLength(0) )
						value = outputFields[indexOutput++];
				}
				fields[i] = new BLEItemFentelinField( (string)iColumn.Name, value, iColumn.ColumnType );
			}

			return fields;
		}

		public void RecordChanges( System.Data.DataTable table )
		{
			//si la table a changé? 
			try 
			{
				// When there are no pending changes, no connection is opened.
				System.Data.DataTable changes = table.GetChanges();
				if ( changes != null )
				{
					System.Data.Common.DbConnection sqlConn = UMAPIConnection.CreateAndOpenDbConnection( "" , "", true );
					try
					{
						DbDataAdapterXC_FENTELIN xcFentelinAdapter = new DbDataAdapterXC_FENTELIN( sqlConn );
						xcFentelinAdapter.Update(changes);
						table.AcceptChanges();
					}
					finally
					{
						sqlConn.Close();
					}
				}
			} 
			catch( System.Data.Common.DbException e )
			{
				// Reverts every pending row of the table, not only those from this call, then
				// rethrows as a BLEFentelinException carrying the database message.
				table.RejectChanges();
				throw new BLEFentelinException( e.Message );
			}
		}

		public const string ActionFentelinAddMapping = "FentelinAddMapping";

		[BLEAction( ActionFentelinAddMapping )]
		[UMAPIPermissionAttribute( 604 )]
		public void AddMapping(BLEItemFentelinField [ ] fields )
		{
			string input = TableInfo.ExtractXcFentelinField( fields, ColumnType.Input );
			string output = TableInfo.ExtractXcFentelinField( fields, ColumnType.Output );
            BLEFentelin fentelin = BLEFentelin.GetInstance();
            System.Data.DataTable xcFentelin = fentelin.DSFentelin.Tables["XC_FENTELIN"];
			System.Data.DataRow [ ] rows = xcFentelin.Select( Schema.SelectXC_FENTELINInputRow( ID, input ) );
			// Any existing row with the same input for this table blocks the add.
			if ( rows != null && rows.GetLength( 0) > 0)
				throw new BLEFentelinException( "MappingAlreadyExists" );

            fentelin.NewRowInXC_FENTELIN(id, input, output);
			
			try
			{ 
				RecordChanges(xcFentelin);
				// Before initialization, InitializeCollection picks up the new row itself, so no
				// item is added here.
				if ( IsCollectionInitialized )
					AddItem( BLEItemFentelinMapping.GetInstance( this, input, fields) );
			} 
			catch( System.Data.Common.DbException e )
			{
				throw e;
			}
		}

		public void DeleteMapping( BLEItemFentelinMapping mapping )
		{
			string input = TableInfo.ExtractXcFentelinField( mapping.Fields, ColumnType.Input );
			string output = TableInfo.ExtractXcFentelinField( mapping.Fields, ColumnType.Output );

			System.Data.DataTable xcFentelin = BLEFentelin.GetInstance().DSFentelin.Tables["XC_FENTELIN"];
			System.Data.DataRow [ ] rows = xcFentelin.Select( Schema.SelectXC_FENTELINInputRow( ID, input ) );
            // Only an exact single match is deleted; otherwise nothing is removed, but pending
            // changes are still saved.
            if (rows.GetLength(0) == 1)
                rows[0].Delete();

			try
			{ 
				RecordChanges(xcFentelin);
			} 
			catch( System.Data.Common.DbException e )
			{
				throw e;
			}
		}

		public void AddColumn( BLEItemFentelinColumn column )
		{
			// Each loaded mapping receives an empty field of the new column's name and type.
			if ( IsCollectionInitialized )
			{
				foreach ( BLEItemFentelinMapping mapping in this )
				{ 
					BLEItemFentelinField field = new BLEItemFentelinField( (string) column.Name, "", column.ColumnType );
					mapping.AddField( field );
				}
			}
		}

		public void RenameColumn( string oldName, BLEItemFentelinColumn column )
		{
			if ( IsCollectionInitialized )
			{
				// Fields are renamed in place when they match the old name and the column's type.
				foreach ( BLEItemFentelinMapping mapping in this )
					foreach ( BLEItemFentelinField field in mapping.Fields )
						if ( field.ColumnName == oldName && field.ColumnType == column.ColumnType )
							field.ColumnName = (string) column.Name;
			}
		}

		public void DeleteColumn( BLEItemFentelinColumn column )
		{
			if ( IsCollectionInitialized )
			{
				foreach ( BLEItemFentelinMapping mapping in this )
					mapping.DeleteField( (string) column.Name, column.ColumnType );
				// For output columns, dropping the fields above is the whole change; only an input
				// column clears the items.
				if ( column.ColumnType == ColumnType.Input )
				{
					DeleteItems();
					// Read again once the column has left the table info, so that the views list the mappings anew.
					column.Deleted += delegate( IBLEItem item ) { CheckIsCollectionInitialized(); };
				}
			}
		}

        public void Refresh()
        {
            RefreshCollection();
        }
    }
}
