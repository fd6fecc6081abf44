/*
 * Keeps the metadata of lookup tables held in the in-memory DataSet of the BLEFentelin singleton
 * and writes each change back to the database. A table info item holds a table's id, name and
 * description, and acts as the collection of that table's column items, which it reads from the
 * XC_DICO rows. Renaming a table, adding a column and deleting a column each edit the XC_TABLES,
 * XC_DICO and XC_FENTELIN rows in memory first. The pending changes are then pushed through data
 * adapters with parameterized commands built on the spot, and accepted on success or rejected on a
 * database error. XC_FENTELIN rows store their input and output values as strings joined by "|",
 * one segment per column of that kind, so adding or removing a column rewrites those strings. The
 * companion collection loads one info item per XC_TABLES row, creates new tables and removes a
 * table together with its dictionary and data rows.
 */
using System;
using System.Data;
using System.Data.Common;
using MibeVio.Types;
using UMAPILib;
using log4net;


namespace MibeVio.Fentelin
{
    /// <summary>
    /// Registry-cached info item for one table; its items are the BLEItemFentelinColumn objects of
    /// that table, held in ascending ID_COL order.
    /// </summary>
    public class BLEItemFentelinTableInfo:BLEItemCollection, IBLEItem
	{
		public const string ActionFentelinDeleteTable = "FentelinDeleteTable";
		public const string ActionFentelinUpdateTable = "FentelinUpdateTable";
		public const string ActionFentelinAddColumn = "FentelinAddColumn";
		public const string ActionFentelinDeleteColumn = "FentelinDeleteColumn";

		/// <summary>
		/// Joins the segments of the INPUT and OUTPUT strings in XC_FENTELIN; with two input
		/// columns an INPUT might read "a|b", and adding a third input column turns it into "a|b|".
		/// </summary>
		public const string columnSeparator = "|";

		/// <summary>
		/// Hides the base event with new, so only handlers attached through this type are called;
		/// it is raised only by Update.
		/// </summary>
		public new event StateChangedHandler StateChanged;

		public static BLEItemKey GetKey(int id)
		{
			// The key is the full type name, a dot and the id; for example, id 7 ends in
			// ".BLEItemFentelinTableInfo.7", giving one registry entry per table id.
			return new BLEItemKey(typeof(BLEItemFentelinTableInfo).FullName + "." + id.ToString());
		}

		public static BLEItemFentelinTableInfo GetInstance(int id, string name, string description)
		{
			BLEFentelin fentelin = BLEFentelin.GetInstance();

			BLEItemKey key = GetKey(id);
			// When an item is already registered for the key, it is returned as is, and name and
			// description are ignored; they are used only when the item is first created.
			BLEItemFentelinTableInfo tableInfo = (BLEItemFentelinTableInfo)fentelin.GetItem(key);
			if (tableInfo == null)
			{
				tableInfo = new BLEItemFentelinTableInfo(key, id, name, description);

				fentelin.Register(tableInfo);
			}

			return tableInfo;
		}

		private int id = -1;
		private BLEItemPropertyString description;

		private BLEItemFentelinTableInfo(BLEItemKey key, int id, string name, string description) : base(key)
		{
			this.id = id;
			this.Name = new BLEItemPropertyString(name);
			this.description = new BLEItemPropertyString(description);
		}

		public int ID { get { return id; } }

		public BLEItemPropertyString Description { get { return description; } }

		public System.Collections.ICollection Columns { get { return this; } }

		/// <summary>
		/// Overridden to keep insertion order, which InitializeCollection makes ascending ID_COL;
		/// FilterColumn and ExtractXcFentelinField walk the columns in this order and match them to
		/// string segments by position.
		/// </summary>
		override public void SortItems()
		{
			// do nothing
		}

		override protected bool InitializeCollection()
		{
			// Selects only this table's dictionary rows, sorted by ID_COL, so the column items are
			// added in column-id order.
			DataRow[] columnRows = BLEFentelin.GetInstance().DSFentelin.Tables["XC_DICO"].Select(string.Format("{0} = {1}", Schema.XC_DICOColumns.ID_TABLE, id), string.Format("{0} ASC", Schema.XC_DICOColumns.ID_COL));
			foreach (DataRow columnRow in columnRows)
			{
				// The INOUT integer is cast straight to ColumnType to tell input columns from
				// output columns.
				AddItem(BLEItemFentelinColumn.GetInstance(id, Convert.ToInt32(columnRow[Schema.XC_DICOColumns.ID_COL]), (string)columnRow[Schema.XC_DICOColumns.NAME_COL], (ColumnType)Convert.ToInt32(columnRow[Schema.XC_DICOColumns.INOUT])));
			}

			return true;
		}

		private static string EscapeFilterValue(string value)
		{
			// Doubles single quotes so the value can sit inside a quoted DataTable.Select filter,
			// e.g. "l'an" becomes "l''an"; null is treated as an empty string.
			return (value ?? "").Replace("'", "''");
		}

		[MibeVio.Types.BLEAction(ActionFentelinDeleteTable), UMAPIPermission(UMAPIPermission.Administrator)]
		public new void Remove()
		{
			// The database rows are removed first through the shared collection's RemoveTable; if
			// that throws, base.Delete is not reached.
			BLEFentelin fentelin = BLEFentelin.GetInstance();
			if (fentelin.TableInfoCollection != null)
			{
				fentelin.TableInfoCollection.RemoveTable(this);
			}
			base.Delete();
		}

		/// <summary>
		/// Met à jour les informations d'une table : nom et description
		/// </summary>
		/// <param name="description">Nouvelle description pour la table</param>
		/// <param name="name">Nouveau nom pour la table</param>
		[MibeVio.Types.BLEAction(ActionFentelinUpdateTable), UMAPIPermission(UMAPIPermission.Administrator)]
		public void Update(string name, string description)
		{
			// Only when the comparison reports a difference are the row and the database touched
			// and StateChanged raised.
			if (!this.Name.Equals(name) || !this.description.Equals(description))
			{
				DataTable tablesTable = BLEFentelin.GetInstance().DSFentelin.Tables[Schema.TableXC_TABLES];
				// Rows.Find needs the primary key of XC_TABLES to be the table id; if no row is
				// found nothing is written, but StateChanged is still raised.
				DataRow row = tablesTable.Rows.Find(ID);

				if (row != null)
				{
					row[Schema.XC_TABLESColumns.NOM]         = name;
					row[Schema.XC_TABLESColumns.DESCRIPTION] = description;

					// GetChanges returns null when the table holds no pending change, and then no
					// connection is opened.
					DataTable changes = tablesTable.GetChanges();
					if (changes != null)
					{
						try
						{
							DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection();

							#region UPDATE com DBAdapter
							DbDataAdapter adapter = connection.CreateDataAdapter();
							DbCommand     cmdIU   = connection.CreateCommand();
							// Parameters are added in the same order as the positional ?
							// placeholders below: name, description, then table id.
							cmdIU.ParametersAdd(Schema.DbParameter_COL_NOM);
							cmdIU.ParametersAdd(Schema.DbParameter_COL_DESCRIPTION);
							cmdIU.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);

							cmdIU.SetCommandText(string.Format("UPDATE {0} SET {1}=?, {2}=? WHERE {3} = ?", Schema.TableXC_TABLES, Schema.XC_TABLESColumns.NOM, Schema.XC_TABLESColumns.DESCRIPTION, Schema.XC_TABLESColumns.ID_TABLE));

							adapter.UpdateCommand = cmdIU;
							// Only UpdateCommand is set, so the changes passed to the adapter are
							// expected to be modified rows only.
							adapter.Update(changes);
							#endregion

							// Accepting the changes clears the pending state, so a later
							// GetChanges on XC_TABLES does not send this row again.
							tablesTable.AcceptChanges();
							connection.Close();

							// The in-memory name and description change only after the database
							// write has succeeded.
							this.Name.Text        = name;
							this.description.Text = description;
						}
						catch (DbException o)
						{
							// The exception propagates before StateChanged is raised, and the row
							// edit is neither accepted nor rejected here.
							throw o;
						}
					}
				}

				if (StateChanged != null)
				{
					StateChanged(this);
				}
			}
		}

		/// <summary>
		/// Looks up the matching BLEItemFentelinTable by id in the BLEFentelin table collection;
		/// callers check for null.
		/// </summary>
		internal BLEItemFentelinTable Table { get { return BLEFentelin.GetInstance().TableCollection.GetTable(id); } }

		/// <summary>
		/// Ajoute une nouvelle colonne dans la table
		/// </summary>
		[MibeVio.Types.BLEAction(ActionFentelinAddColumn), UMAPIPermission(UMAPIPermission.Administrator)]
		public BLEItemFentelinColumn AddColumn(string name, ColumnType columnType)
		{
			BLEItemFentelinColumn column = null;

			BLEFentelin fentelin = BLEFentelin.GetInstance();

			DataTable dicoTable = fentelin.DSFentelin.Tables[Schema.TableXC_DICO];
			// Finds a dictionary row of this table with the same column name; the name is escaped
			// for the quoted filter.
			string filter = string.Format("{0}={1} AND {2}='{3}'", Schema.XC_DICOColumns.ID_TABLE, id, Schema.XC_DICOColumns.NAME_COL, EscapeFilterValue(name));
			DataRow[] columnRows = dicoTable.Select(filter);
			// A match count of exactly one raises ColumnAlreadyExists, and nothing has been
			// changed in memory at that point.
			if (columnRows.GetLength(0) == 1)
			{
				throw new BLEFentelinException("ColumnAlreadyExists");
			}
				
			// Adds the dictionary row in memory only and returns the id given to the new column;
			// the database is written further down.
			int columnId = fentelin.NewRowInXC_DICO(id, name, columnType);

			// Nombre de cols
			DataTable tablesTable = fentelin.DSFentelin.Tables[Schema.TableXC_TABLES];
			DataRow row = tablesTable.Rows.Find(ID);
			if (row != null)
			{
				// The column count is raised in memory, e.g. 3 becomes 4, and written by the
				// XC_TABLES update below.
				int nbCols = Convert.ToInt32(row[Schema.XC_TABLESColumns.NB_COLS]);
				row[Schema.XC_TABLESColumns.NB_COLS] = nbCols + 1;
			}
		
			// Effet dans la table

			DataTable fentelinTable = fentelin.DSFentelin.Tables[Schema.TableXC_FENTELIN];
			columnRows = fentelinTable.Select(string.Format("{0} = {1}", Schema.XC_FENTELINColumns.ID_TABLE, ID));
			if (columnRows.GetLength(0) > 0)
			{
				// An output column only extends OUTPUT, e.g. "x|y" becomes "x|y|"; INPUT is
				// unchanged, so the row is modified in place and written by the update command,
				// which locates it by table id and INPUT.
				if (columnType == ColumnType.Output)
				{
					foreach (DataRow tableRow in columnRows)
					{
						string output = (string)tableRow[Schema.XC_FENTELINColumns.OUTPUT];

						tableRow[Schema.XC_FENTELINColumns.OUTPUT] =  output + columnSeparator;
					}
				}
				else
				{
					// The update command below sets only OUTPUT and finds rows by INPUT, so a
					// changed INPUT is written as a delete of the old row plus an insert, e.g.
					// "a|b" is deleted and "a|b|" is inserted.
					foreach (DataRow tableRow in columnRows)
					{
						string input = (string)tableRow[Schema.XC_FENTELINColumns.INPUT];
						string output = (string)tableRow[Schema.XC_FENTELINColumns.OUTPUT];

						// Deleting inside the loop is fine because Select returned an array
						// snapshot.
						tableRow.Delete();

						DataRow newRow = fentelinTable.NewRow();
						newRow[Schema.XC_FENTELINColumns.ID_TABLE] = id;
						newRow[Schema.XC_FENTELINColumns.INPUT]    = input + columnSeparator;
						newRow[Schema.XC_FENTELINColumns.OUTPUT]   = output;

						fentelinTable.Rows.Add(newRow);
					}				
				}
			}

			try
			{
				// All three tables are written on one connection inside one transaction, in this
				// order: dictionary, table count, data rows.
				DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection();
				{
					DbTransaction transaction = connection.BeginTransaction();

					try
					{
						// The dictionary changes hold the row added by NewRowInXC_DICO, so only an
						// InsertCommand is needed.
						DataTable changesTable = dicoTable.GetChanges();
						if (changesTable != null)
						{
							DbDataAdapter addDicoTableAdapter = connection.CreateDataAdapter();

							DbCommand insertDicoAdapter = connection.CreateCommand();
							insertDicoAdapter.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							insertDicoAdapter.ParametersAdd(Schema.DbParameter_COL_ID_COL);
							insertDicoAdapter.ParametersAdd(Schema.DbParameter_COL_NAME_COL);
							insertDicoAdapter.ParametersAdd(Schema.DbParameter_COL_INOUT);
							insertDicoAdapter.SetCommandText(string.Format("INSERT INTO {0} ({1}, {2}, {3}, {4}) VALUES (?, ?, ?, ?)", Schema.TableXC_DICO, Schema.XC_DICOColumns.ID_TABLE, Schema.XC_DICOColumns.ID_COL, Schema.XC_DICOColumns.NAME_COL, Schema.XC_DICOColumns.INOUT));
							insertDicoAdapter.Transaction = transaction;
							addDicoTableAdapter.InsertCommand = insertDicoAdapter;

							addDicoTableAdapter.Update(changesTable);
						}

						changesTable = tablesTable.GetChanges();
						if (changesTable != null)
						{
							DbDataAdapter tableTableAdapter = connection.CreateDataAdapter();
							DbCommand updateCmd = connection.CreateCommand();
							// Parameter order, count and then id, matches the SET ? and WHERE ?
							// placeholders.
							updateCmd.ParametersAdd(Schema.DbParameter_COL_NB_COLS);
							updateCmd.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							updateCmd.SetCommandText(string.Format("UPDATE {0} SET {1} = ? WHERE {2} = ?", Schema.TableXC_TABLES, Schema.XC_TABLESColumns.NB_COLS, Schema.XC_TABLESColumns.ID_TABLE));
							updateCmd.Transaction = transaction;
							tableTableAdapter.UpdateCommand = updateCmd;

							tableTableAdapter.Update(changesTable);
						}

						changesTable = fentelinTable.GetChanges();
						if (changesTable != null)
						{
							DbDataAdapter fentelinTableAdapter = connection.CreateDataAdapter();
							DbCommand updateCmd = connection.CreateCommand();
							// Parameter order, OUTPUT, ID_TABLE, INPUT, matches the placeholders
							// in the update text.
							updateCmd.ParametersAdd(Schema.DbParameter_COL_OUTPUT);
							updateCmd.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							updateCmd.ParametersAdd(Schema.DbParameter_COL_INPUT);
							updateCmd.SetCommandText(string.Format("UPDATE {0} SET {1}=? WHERE {2}=? AND {3}=?", Schema.TableXC_FENTELIN, Schema.XC_FENTELINColumns.OUTPUT, Schema.XC_FENTELINColumns.ID_TABLE, Schema.XC_FENTELINColumns.INPUT));
							updateCmd.Transaction = transaction;
							fentelinTableAdapter.UpdateCommand = updateCmd;

							DbCommand deleteCommand = connection.CreateCommand();
							deleteCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							deleteCommand.ParametersAdd(Schema.DbParameter_COL_INPUT);
							deleteCommand.SetCommandText(string.Format("DELETE {0} WHERE {1}=? AND {2}=?", Schema.TableXC_FENTELIN, Schema.XC_FENTELINColumns.ID_TABLE, Schema.XC_FENTELINColumns.INPUT));
							deleteCommand.Transaction = transaction;
							fentelinTableAdapter.DeleteCommand = deleteCommand;

							DbCommand insertCommand = connection.CreateCommand();

							insertCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							insertCommand.ParametersAdd(Schema.DbParameter_COL_INPUT);
							insertCommand.ParametersAdd(Schema.DbParameter_COL_OUTPUT);

							insertCommand.SetCommandText(string.Format("INSERT INTO {0} ({1}, {2}, {3}) VALUES (?, ?, ?)", Schema.TableXC_FENTELIN, Schema.XC_FENTELINColumns.ID_TABLE, Schema.XC_FENTELINColumns.INPUT, Schema.XC_FENTELINColumns.OUTPUT));
							insertCommand.Transaction = transaction;
							fentelinTableAdapter.InsertCommand = insertCommand;

							// One Update call sends each changed row to the insert, update or
							// delete command according to its RowState, so both the output and the
							// input case go through here.
							fentelinTableAdapter.Update(changesTable);
						}

						// Accepting all three tables clears their pending state, so the next
						// action's GetChanges starts empty.
						dicoTable.AcceptChanges();
						tablesTable.AcceptChanges();
						fentelinTable.AcceptChanges();

						column = BLEItemFentelinColumn.GetInstance(id, columnId, name, columnType);

						transaction.Commit();

						// Les colonnes lues d'abord, pour que la nouvelle prenne sa place par ID_COL
						CheckIsCollectionInitialized();
						AddItem(column);

						// The matching BLEItemFentelinTable, when there is one, gets the column
						// too, so both views list it.
						BLEItemFentelinTable table = Table;
						if (table != null)
						{
							table.AddColumn(column);
						}
					}
					catch (DbException)
					{
						// RejectChanges runs on the whole DataSet, undoing every pending change in
						// every table of DSFentelin, not only the edits made here.
						transaction.Rollback();
						fentelin.DSFentelin.RejectChanges();
						throw;
					}
					finally
					{
						// The connection is closed on success and on failure alike.
						connection.Close();
					}
				}
			}
			catch (DbException o)
			{
				// Also catches a DbException raised while opening the connection or starting the
				// transaction.
				throw o;
			}

			// Only reached after the commit succeeded; every failure path throws instead.
			return column;
		}

		/// <summary>
		/// Rebuilds a joined entry without the segment of filterColumn, counting only columns of
		/// the given type to find each segment's position; with input columns A, B, C, the entry
		/// "1|2|3" filtered on B gives "1|3", and filtered on A gives "2|3".
		/// </summary>
		private string FilterColumn(string oldEntry, ColumnType type, string filterColumn)
		{
			string newEntry = "";				

			int index = 0;
			// The one-character separator is split as a char array, giving one array slot per
			// segment.
			string[] table = oldEntry.Split(columnSeparator.ToCharArray());

			foreach (BLEItemFentelinColumn col in Columns)
			{
				if (col.ColumnType == type)
				{
					if ((string)col.Name != filterColumn)
					{
						// The separator is added only between kept segments, so the result never
						// starts with "|".
						if (newEntry.Length > 0)
						{
							newEntry += columnSeparator;
						}
						newEntry += table[index];
					}
					index++;
				}
			}

			return newEntry;
		}

		/// <summary>
		/// Builds an INPUT or OUTPUT string from field values in column order, not in the order of
		/// the fields array; with input columns A, B and fields B=2, A=1 the result is "1|2". A
		/// column with no matching field adds no segment at all, and fields that match no column
		/// are ignored.
		/// </summary>
		public string ExtractXcFentelinField(BLEItemFentelinField[] fields, ColumnType columnType)
		{
			string xc_fentelinField = "";

			foreach (BLEItemFentelinColumn col in Columns)
			{
				foreach (BLEItemFentelinField field in fields)
				{
					if (field.ColumnName == (string)col.Name)
					{
						if (col.ColumnType != columnType)
						{
							// The first field whose name matches ends the inner search, whether or
							// not the column is of the wanted type.
							break;
						}
						else
						{
							if (xc_fentelinField.Length > 0)
							{
								xc_fentelinField += columnSeparator;
							}
							xc_fentelinField += field.Value;
							break;
						}
					}
				}
			}
											
			return xc_fentelinField;
		}

		/// <summary>
		/// Supprimer une colonne de la table
		/// </summary>
		public void DeleteColumn(string columnName)
		{
			BLEFentelin fentelin = BLEFentelin.GetInstance();

			DataTable fentelinTable = fentelin.DSFentelin.Tables[Schema.TableXC_FENTELIN];
			DataTable tablesTable = fentelin.DSFentelin.Tables[Schema.TableXC_TABLES];
			DataTable dicoTable = fentelin.DSFentelin.Tables[Schema.TableXC_DICO];

			// The key is built from the table id and the column name, so the column must be
			// present in this collection.
			BLEItemFentelinColumn column = (BLEItemFentelinColumn)GetItem(BLEItemFentelinColumn.GetKey(id, columnName));

			// Effet dans la table
			if (column.ColumnType == ColumnType.Output)
			{
				// For an output column only OUTPUT changes, so each row is updated in place with
				// its filtered OUTPUT.
				DataRow[] columnRows = fentelinTable.Select(string.Format("{0}={1}", Schema.XC_FENTELINColumns.ID_TABLE, ID));

				foreach (DataRow tableRow in columnRows)
				{
					string input = tableRow[Schema.XC_FENTELINColumns.INPUT].ToString();
					string output = tableRow[Schema.XC_FENTELINColumns.OUTPUT].ToString();

					// The deleted column is still listed in Columns at this point, which keeps
					// FilterColumn's positions aligned with the old entry.
					string newOutput = FilterColumn(output, column.ColumnType, (string)column.Name);

					// The row is found again by table id and INPUT, and it is updated only when
					// exactly one row matches.
					DataRow[] ocuranceRows = fentelinTable.Select(string.Format("{0}={1} AND {2}='{3}'", Schema.XC_FENTELINColumns.ID_TABLE, ID, Schema.XC_FENTELINColumns.INPUT, EscapeFilterValue(input)));
					if (ocuranceRows.GetLength(0) == 1)
					{
						ocuranceRows[0][Schema.XC_FENTELINColumns.OUTPUT] = newOutput;
					}
				}
			}
			else
			{
				// Removing an input column can make two inputs equal; keying by the new input
				// keeps one output per input, that of the row processed last. For example,
				// "1|x"→"A" and "1|y"→"B" both become "1", and only one of the two outputs
				// survives.
				System.Collections.Hashtable rows = new System.Collections.Hashtable();

				DataRow[] columnRows = fentelinTable.Select(string.Format("{0}={1}", Schema.XC_FENTELINColumns.ID_TABLE, ID));
				foreach (DataRow tableRow in columnRows)
				{
					string input = (string)tableRow[Schema.XC_FENTELINColumns.INPUT];
					string output = (string)tableRow[Schema.XC_FENTELINColumns.OUTPUT];

					string newInput   = FilterColumn(input, column.ColumnType, (string)column.Name);
					rows[newInput] = output;

					// Every row that has the old input is deleted; the surviving combinations are
					// inserted again below.
					DataRow[] ocuranceRows = fentelinTable.Select(string.Format("{0}={1} AND {2}='{3}'", Schema.XC_FENTELINColumns.ID_TABLE, ID, Schema.XC_FENTELINColumns.INPUT, EscapeFilterValue(input)));
					foreach (DataRow ocuranceRow in ocuranceRows)
					{
						ocuranceRow.Delete();
					}
				}

				// The new rows are added in Hashtable enumeration order, which carries no meaning.
				foreach (System.Collections.DictionaryEntry row in rows)
				{
					string input  = (string)row.Key;

					DataRow newRow = fentelinTable.NewRow();
					newRow[Schema.XC_FENTELINColumns.ID_TABLE] = id;
					newRow[Schema.XC_FENTELINColumns.INPUT]    = input;
					newRow[Schema.XC_FENTELINColumns.OUTPUT]   = (string)rows[row.Key];

					fentelinTable.Rows.Add(newRow);
				}
			}

			// Suppression dans la table dico

			string xc_dicoFilter = string.Format("{0}={1} AND {2}={3}", Schema.XC_DICOColumns.ID_TABLE, ID, Schema.XC_DICOColumns.ID_COL, column.ID);

			// Removes the dictionary row of the deleted column, matched by table id and column id.
			DataRow[] dicoRows = dicoTable.Select(xc_dicoFilter);
			foreach (DataRow dicoRow in dicoRows)
			{
				dicoRow.Delete();
			}

			// Nombre de cols
			DataRow tableInfo = tablesTable.Rows.Find(ID);
			if (tableInfo != null)
			{
				// The count is parsed from its string form and lowered by one, e.g. 4 becomes 3.
				int nbCols = int.Parse(tableInfo[Schema.XC_TABLESColumns.NB_COLS].ToString());
				tableInfo[Schema.XC_TABLESColumns.NB_COLS] = nbCols - 1;
			}

			try
			{
				DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection();
				{       
					// Data rows are written first, then the dictionary deletion, then the column
					// count, all in one transaction.
					DbTransaction transaction = connection.BeginTransaction();

					try
					{
						DataTable changesTable = fentelinTable.GetChanges();
						if (changesTable != null)
						{
							DbDataAdapter fentelinTableAdapter = connection.CreateDataAdapter();
							DbCommand updateCommand = connection.CreateCommand();
							updateCommand.ParametersAdd(Schema.DbParameter_COL_OUTPUT);
							updateCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							updateCommand.ParametersAdd(Schema.DbParameter_COL_INPUT);
							updateCommand.SetCommandText(string.Format("UPDATE {0} SET {1}=? WHERE {2}=? AND {3}=?", Schema.TableXC_FENTELIN, Schema.XC_FENTELINColumns.OUTPUT, Schema.XC_FENTELINColumns.ID_TABLE, Schema.XC_FENTELINColumns.INPUT));
							updateCommand.Transaction = transaction;
							fentelinTableAdapter.UpdateCommand = updateCommand;

							DbCommand deleteCommand = connection.CreateCommand();
							deleteCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							deleteCommand.ParametersAdd(Schema.DbParameter_COL_INPUT);
							deleteCommand.SetCommandText(string.Format("DELETE {0} WHERE {1}=? AND {2}=?", Schema.TableXC_FENTELIN, Schema.XC_FENTELINColumns.ID_TABLE, Schema.XC_FENTELINColumns.INPUT));
							deleteCommand.Transaction = transaction;
							fentelinTableAdapter.DeleteCommand = deleteCommand;

							DbCommand insertCommand = connection.CreateCommand();

							insertCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							insertCommand.ParametersAdd(Schema.DbParameter_COL_INPUT);
							insertCommand.ParametersAdd(Schema.DbParameter_COL_OUTPUT);

							insertCommand.SetCommandText(string.Format("INSERT INTO {0} ({1}, {2}, {3}) VALUES (?, ?, ?)", Schema.TableXC_FENTELIN, Schema.XC_FENTELINColumns.ID_TABLE, Schema.XC_FENTELINColumns.INPUT, Schema.XC_FENTELINColumns.OUTPUT));
							insertCommand.Transaction = transaction;
							fentelinTableAdapter.InsertCommand = insertCommand;

							fentelinTableAdapter.Update(changesTable);
						}

						changesTable = dicoTable.GetChanges();
						if (changesTable != null)
						{
							// Only a DeleteCommand is set, since the only dictionary change made
							// here is a deletion.
							DbCommand deleteCommand = connection.CreateCommand();
							deleteCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							deleteCommand.ParametersAdd(Schema.DbParameter_COL_ID_COL);
							deleteCommand.SetCommandText(string.Format("DELETE {0} WHERE {1}=? AND {2}=?", Schema.TableXC_DICO, Schema.XC_DICOColumns.ID_TABLE, Schema.XC_DICOColumns.ID_COL));
							deleteCommand.Transaction = transaction;

							DbDataAdapter dicoTableAdapter = connection.CreateDataAdapter();
							dicoTableAdapter.DeleteCommand = deleteCommand;

							dicoTableAdapter.Update(changesTable);
						}

						changesTable = tablesTable.GetChanges();
						if (changesTable != null)
						{
							DbDataAdapter tableTableAdapter = connection.CreateDataAdapter();
							DbCommand updateCmd = connection.CreateCommand();
							updateCmd.ParametersAdd(Schema.DbParameter_COL_NB_COLS);
							updateCmd.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
							updateCmd.SetCommandText(string.Format("UPDATE {0} SET {1} = ? WHERE {2} = ?", Schema.TableXC_TABLES, Schema.XC_TABLESColumns.NB_COLS, Schema.XC_TABLESColumns.ID_TABLE));
							updateCmd.Transaction = transaction;
							tableTableAdapter.UpdateCommand = updateCmd;

							tableTableAdapter.Update(changesTable);
						}

						// Here the commit comes before AcceptChanges, so the in-memory state is
						// accepted only once the database holds it.
						transaction.Commit();

						fentelinTable.AcceptChanges();
						dicoTable.AcceptChanges();
						tablesTable.AcceptChanges();

						BLEItemFentelinTable table = Table;
						if (table != null)
						{
							// The matching BLEItemFentelinTable drops the column as well, when one
							// is registered.
							table.DeleteColumn(column);
						}
					}
					catch (DbException)
					{
						// The database is rolled back and every pending DataSet change is undone
						// before rethrowing.
						transaction.Rollback();
						fentelin.DSFentelin.RejectChanges();
						throw;
					}
					finally
					{
						connection.Close();
					}
				}
			}
			catch (DbException o)
			{
				// Also covers failures while opening the connection or starting the transaction.
				throw o;
			}
		}
	}

	/// <summary>
	/// Registry-cached collection holding one table info item per XC_TABLES row; there is one per
	/// registry, since its key is only the type name.
	/// </summary>
	public class BLEItemFentelinTableInfoCollection : BLEItemCollection, IBLEItem
	{
		public const string ActionFentelinAddTable = "FentelinAddTable";
		public static BLEItemKey GetKey()
		{
			return new BLEItemKey(typeof(BLEItemFentelinTableInfoCollection).FullName);
		}

		public static BLEItemFentelinTableInfoCollection GetInstance()
		{
			BLEFentelin fentelin = BLEFentelin.GetInstance();

			BLEItemKey key = GetKey();
			// The registered instance is reused when present; otherwise the constructor loads the
			// items and the new collection is registered.
			BLEItemFentelinTableInfoCollection collection = (BLEItemFentelinTableInfoCollection)fentelin.GetItem(key);
			if (collection == null)
			{
				collection = new BLEItemFentelinTableInfoCollection(key);

				fentelin.Register(collection);
			}

			return collection;
		}

		private BLEItemFentelinTableInfoCollection(BLEItemKey key) : base(key)
		{
			LoadItems();
		}

		void LoadItems()
		{
			foreach (DataRow row in BLEFentelin.GetInstance().DSFentelin.Tables[Schema.TableXC_TABLES].Rows)
			{
				// GetInstance reuses a table info already registered for the id, keeping its
				// current name and description rather than the row values; NOM and DESCRIPTION
				// must not be DBNull for the string casts.
				AddItem(BLEItemFentelinTableInfo.GetInstance(Convert.ToInt32(row[Schema.XC_TABLESColumns.ID_TABLE]), (string)row[Schema.XC_TABLESColumns.NOM], (string)row[Schema.XC_TABLESColumns.DESCRIPTION]));
			}
		}

		/// <summary>
		/// Recharge les tables depuis la base
		/// </summary>
		public void Reload()
		{
			// Items are cleared before loading, unlike Refresh, which loads without clearing.
			DeleteItems();
			LoadItems();
		}

		/// <summary>
		/// Retourne la table correspondant à l'identifieur
		/// </summary>
		/// <param name="id">Identifieur de la table à retourner</param>
		/// <returns>La table correspondant à l'identifieur</returns>
		public BLEItemFentelinTableInfo GetTableInfo(int id)
		{
			// Linear scan by id; returns null when no item matches.
			foreach (BLEItemFentelinTableInfo tableInfo in this)
			{
				if (tableInfo.ID == id)
				{
					return tableInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Ajoute une table pour le module de fentelin.
		/// Dans la base :
		///		Une nouvelle ligne est ajoutée dans la table xc_tables, sans colonne.
		/// En retour
		/// Une BLEItemFentelinTableInfo est retournée dans le cas où l'ajout serait réussit.
		/// le retour est null sinon (la table existe déjà)
		/// </summary>
		/// <param name="name">Le nom de la nouvelle table de fentelin</param>
		/// <param name="description">La description de la nouvelle table de fentelin</param>
		/// <returns>La nouvelle table de fentelin ajoutée</returns>
		[MibeVio.Types.BLEAction(ActionFentelinAddTable), UMAPIPermission(UMAPIPermission.Administrator)]
		public BLEItemFentelinTableInfo AddTable(string name, string description)
		{
			BLEItemFentelinTableInfo tableInfo = null;

			BLEFentelin fentelin = BLEFentelin.GetInstance();

			DataTable tablesTable = fentelin.DSFentelin.Tables[Schema.TableXC_TABLES];

			// Adds the new XC_TABLES row in memory and returns its id; nothing reaches the
			// database until the adapter update below.
			int id = fentelin.NewRowInXC_TABLES(name, 0, description);

			// With no pending change nothing is written, and null is returned.
			DataTable changes = tablesTable.GetChanges();
			if (changes != null)
			{
				DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection();
				try
				{
					new DbDataAdapterXC_TABLES(connection).Update(changes);

					tablesTable.AcceptChanges();

					// On success the info item joins this collection and a BLEItemFentelinTable
					// with the same id joins the table collection, keeping both lists in step.
					tableInfo = BLEItemFentelinTableInfo.GetInstance(id, name, description);
					AddItem(tableInfo);

					fentelin.TableCollection.AddItem(BLEItemFentelinTable.GetInstance(id, name));
				}
				catch (DbException o)
				{
					// Rejecting the XC_TABLES changes drops the new row; one specific provider
					// error code is reported as TableAlreadyExists, and any other DbException is
					// rethrown.
					tablesTable.RejectChanges();
					if (o.ErrorCode == -2147217873)
					{
						throw new BLEFentelinException("TableAlreadyExists");
					}
					else
					{
						throw o;
					}
				}
				finally
				{
					connection.Close();
				}
			}

			return tableInfo;
		}

		public void RemoveTable(BLEItemFentelinTableInfo tableInfo)
		{
			BLEFentelin fentelin = BLEFentelin.GetInstance();

			try
			{
				// Deletes the table's data rows, then its dictionary rows, then the table row
				// itself, each written within the same transaction, so dependent rows go before
				// their parent.
				DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection();

				DbTransaction transaction = connection.BeginTransaction();

				try
				{
					DataTable fentelinTable = fentelin.DSFentelin.Tables[Schema.TableXC_FENTELIN];
					string fentelinFilter = string.Format("{0}={1}", Schema.XC_FENTELINColumns.ID_TABLE, tableInfo.ID);
					DataRow[] fentelinRows = fentelinTable.Select(fentelinFilter);
					foreach (DataRow fentelinRow in fentelinRows)
					{
						fentelinRow.Delete();
					}
					// Only deleted rows are sent for each table, so other pending edits in that
					// table are not written here.
					DataTable changes = fentelinTable.GetChanges(DataRowState.Deleted);
					if (changes != null)
					{
						new DbDataAdapterXC_FENTELIN(connection).Update(changes, transaction);
					}

					DataTable dicoTable = fentelin.DSFentelin.Tables[Schema.TableXC_DICO];
					string dicoFilter = string.Format("{0}={1}", Schema.XC_DICOColumns.ID_TABLE, tableInfo.ID);
					DataRow[] dicoRows = dicoTable.Select(dicoFilter);
					foreach (DataRow dicoRow in dicoRows)
					{
						dicoRow.Delete();
					}
					changes = dicoTable.GetChanges(DataRowState.Deleted);
					if (changes != null)
					{
						new DbDataAdapterXC_DICO(connection).Update(changes, transaction);
					}

					DataTable tableTable = fentelin.DSFentelin.Tables[Schema.TableXC_TABLES];
					DataRow tableRow = tableTable.Rows.Find(tableInfo.ID);
					if (tableRow != null)
					{
						tableRow.Delete();
					}
					changes = tableTable.GetChanges(DataRowState.Deleted);
					if (changes != null)
					{
						new DbDataAdapterXC_TABLES(connection).Update(changes, transaction);
					}

					transaction.Commit();

					// Accepted on the whole DataSet only after the commit succeeded.
					fentelin.DSFentelin.AcceptChanges();
				}
				catch (DbException)
				{
					transaction.Rollback();
					// Rolls back the database and undoes every pending DataSet change before
					// rethrowing.
					fentelin.DSFentelin.RejectChanges();
					throw;
				}
				finally
				{
					connection.Close();
				}
			}
			catch (DbException o)
			{
				throw o;
			}
		}

		public void Refresh()
		{
			// Loads the rows again without clearing the current items first.
			LoadItems();
		}
	}
}
