/*
 * Represents one XC_FENTELIN row, an input-to-output mapping of a table, as a BLE item holding one
 * field per column. GetInstance caches each mapping under the table id and its input key. Update
 * rewrites or replaces the row, saves it through the table's RecordChanges, then copies the new
 * values into the existing fields. AddField and DeleteField change only the in-memory field array
 * when the table adds or removes a column. When StateChanged has subscribers, each change sets
 * State to a code for that change and raises the event.
 */
using System;
using MibeVio.Types;
using UMAPILib;

namespace MibeVio.Fentelin
{
	/// <summary>
	/// Summary description for BLEItemFentelinMapping.
	/// </summary>
	public class BLEItemFentelinMapping : BLEItem, IBLEItem
	{
		private BLEItemFentelinTable table;
		private BLEItemFentelinTableInfo tableInfo;
		private BLEItemFentelinField[] fields;
        private BLEItemFentelinField fieldRemoved;

		private int state;

		public event StateChangedHandler StateChanged;

        public static BLEItemKey GetKey(int table_id, string mapping_id)
        {
            return new BLEItemKey(typeof(BLEItemFentelinMapping).FullName + "." + table_id + "." + mapping_id);
        }

		/// <summary>
		/// If the key is already registered, the passed fields are ignored and the existing mapping
		/// keeps its own.
		/// </summary>
		public static BLEItemFentelinMapping GetInstance( BLEItemFentelinTable table, string inputKey, BLEItemFentelinField [ ] fields ) 
		{
			BLEFentelin ble = BLEFentelin.GetInstance();
            BLEItemKey key = GetKey( table.ID, inputKey );
            BLEItemFentelinMapping itemFentelinMapping = (BLEItemFentelinMapping) ble.GetItem( key );
			
			if (itemFentelinMapping == null)
			{
                itemFentelinMapping = new BLEItemFentelinMapping( key, table, inputKey, fields );
                ble.Register(itemFentelinMapping);
			}
			return itemFentelinMapping;
		}

        private string inputKey = "";

		private BLEItemFentelinMapping(BLEItemKey key, BLEItemFentelinTable table,  string inputKey, BLEItemFentelinField [ ] fields) : base(key)
		{
			this.table = table;
		
            this.inputKey = inputKey;
			this.fields = fields;
		}

		public BLEItemFentelinTable Table
		{
			get
			{
				return table;
			}
		}

		/// <summary>
		/// Fetched by table id on first read and kept afterwards.
		/// </summary>
		public BLEItemFentelinTableInfo TableInfo
		{
			get
			{
                if ( tableInfo == null )
                    tableInfo = BLEFentelin.GetInstance().TableInfoCollection.GetTableInfo( table.ID );
				return tableInfo;
			}
		}

		/// <summary>
		/// Built anew from the input key on each read, so it reflects the key given at creation
		/// rather than later edits of the fields.
		/// </summary>
		public override BLEItemPropertyString Name
		{
			get
			{
				return new BLEItemPropertyString( inputKey );
			}
		}

		/// <summary>
		/// 1 after Update, 2 after AddField, 3 after DeleteField. It is set only when StateChanged
		/// has subscribers; otherwise it keeps its earlier value.
		/// </summary>
		public int State
		{
			get
			{
				return this.state;
			}
		}

		public BLEItemFentelinField [ ] Fields
		{
			get
			{
				return fields;
			}
		}

		public const string ActionFentelinUpdateMapping = "FentelinUpdateMapping";

		[BLEAction( ActionFentelinUpdateMapping )]
		[UMAPIPermissionAttribute( 604 )]
		public void Update( BLEItemFentelinField [ ] fields )
		{
			// The old strings come from the current fields and the new ones from the argument;
			// comparing them chooses the case below.
			string input = TableInfo.ExtractXcFentelinField( this.fields, ColumnType.Input );
			string output = TableInfo.ExtractXcFentelinField( this.fields, ColumnType.Output );

			string nInput = TableInfo.ExtractXcFentelinField( fields, ColumnType.Input );
			string nOutput = TableInfo.ExtractXcFentelinField( fields, ColumnType.Output );

            System.Data.DataTable xcFentelin = BLEFentelin.GetInstance().DSFentelin.Tables["XC_FENTELIN"];

			if ( input != nInput || output != nOutput )
			{
				// Same input: the existing row keeps its key and only OUTPUT is replaced, provided
				// exactly one row matches.
				if ( input == nInput )
				{ 
					System.Data.DataRow [ ] rows = xcFentelin.Select( Schema.SelectXC_FENTELINInputRow( table.ID, input ) );
					if ( rows.GetLength(0) == 1 )
					{ 
						rows[0]["OUTPUT"] = nOutput;
					}
				}
				else
				{ 
					// New input: the update is refused when a row with the new input already
					// exists. Otherwise the old row is deleted and a fresh row is added with the
					// new input and output.
					System.Data.DataRow [ ] rows = xcFentelin.Select( Schema.SelectXC_FENTELINInputRow( table.ID, nInput ) );
					if ( rows.GetLength( 0) == 1 )
						throw new BLEFentelinException( "MappingAlreadyExists" );
					rows = xcFentelin.Select( Schema.SelectXC_FENTELINInputRow( table.ID, input ) );
					if ( rows.GetLength( 0) == 1 )
						rows[0].Delete();

					System.Data.DataRow row = xcFentelin.NewRow();
					row["ID_TABLE"] = table.ID;
					row["INPUT"] = nInput;
					row["OUTPUT"] = nOutput;
					xcFentelin.Rows.Add( row);
				}
			}
            try
            {
                // Saves whatever is pending in XC_FENTELIN. On a database error the pending rows
                // are rolled back and a BLEFentelinException is thrown, so the field values below
                // stay unchanged.
                table.RecordChanges( xcFentelin );
			
                foreach( BLEItemFentelinField field in fields )
                { 
                    // Values are copied into the existing field objects by matching both name and
                    // type. Argument fields without a match are dropped, and the array keeps its
                    // length.
                    for ( int i = 0; i < this.fields.GetLength(0); i++ )
                    { 
                        if ( this.fields[i].ColumnName == field.ColumnName && this.fields[i].ColumnType == field.ColumnType )
                            this.fields[i].Value = field.Value;
                    }
                }

                if ( StateChanged != null )
                {
                    state = 1;
                    StateChanged(this);
                }
            }
            catch(System.Data.Common.DbException e)
            {
                throw e;
            }
		}

        public const string ActionFentelinDeleteMapping = "FentelinDeleteMapping";

        [BLEAction( ActionFentelinDeleteMapping )]
        [UMAPIPermissionAttribute( 604 )]
        public void Remove()
        {
            if ( table != null )
                table.DeleteMapping( this );

            Delete();
        }

		public void AddField( BLEItemFentelinField newField )
		{
			// Grows the array by one; for example, 3 fields become 4 with the new field last.
			BLEItemFentelinField [ ] tmpFields = new BLEItemFentelinField[fields.GetLength(0) + 1];
			fields.CopyTo( tmpFields, 0 );
			tmpFields[fields.GetLength(0)] = newField;
			fields = tmpFields;

			if ( StateChanged != null )
			{
				state = 2;
				StateChanged(this);
			}
		}

        public BLEItemFentelinField FieldRemoved
        {
            get
            {
                return fieldRemoved;
            }
        }

		public void DeleteField( string columnName, ColumnType columnType )
		{
			System.Collections.ArrayList tmpFields = new System.Collections.ArrayList();

			// Keeps every field that does not match both name and type. If several match,
			// FieldRemoved ends on the last; if none match, it keeps its earlier value.
			foreach( BLEItemFentelinField field in fields )
			{
				if ( field.ColumnName != columnName || field.ColumnType != columnType )
					tmpFields.Add( field );
                else
                    fieldRemoved = field;
			}

			fields = new BLEItemFentelinField[tmpFields.Count];
			tmpFields.CopyTo( fields, 0 );

            if ( StateChanged != null )
            {
                state = 3;
                StateChanged(this);
            }
		}
	}
}
