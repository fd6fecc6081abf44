/*
 * Keeps an in-memory DataSet of the XC_TABLES, XC_DICO and XC_FENTELIN database tables behind a
 * lazily created singleton, and loads it the first time the collection and view properties are
 * read. Load builds a fresh DataSet and fresh adapters on a given connection and then fills them,
 * while Refresh refills a set that is already loaded. Import reloads from a new connection and
 * merges an XML file into the three tables through the NewRowIn helpers. It then saves all changes
 * in one transaction, XC_TABLES first. Export writes the loaded tables back out in the same XML
 * shape that Import reads.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;
using System.Xml;
using UMAPILib;
using log4net;
using MibeVio.Types;

namespace MibeVio.Fentelin
{
    public class BLEFentelin : BLE, IBLE
    {
        /// <summary>
        /// Names of the three views declared through the BLEView attributes on Design, Open and
        /// IBANTable below.
        /// </summary>
        public const string cszBLEViewFentelinDesign = "MibeVio.Fentelin.BLEViewFentelinDesign";
        public const string cszBLEViewFentelinOpen = "MibeVio.Fentelin.BLEViewFentelinOpen";
        public const string cszBLEViewFentelinIBANTable = "MibeVio.Fentelin.BLEViewFentelinIBANTable";

        public event IndicatorChangedHandler IndicatorChanged;

        #region constants
        private const string cszXmlName = "name";
        private const string cszXmlTables = "tables";
        private const string cszXmlTable = "table";
        private const string cszXmlColumn = "column";
        private const string cszXmlColumns = "columns";
        private const string cszXmlDescription = "description";
        /// <summary>
        /// Serves both as the XML attribute name and as the DataSet column name in NewRowInXC_DICO
        /// and Export; it has the same value as Schema.COL_INOUT.
        /// </summary>
        private const string cszXmlInOut = "INOUT";
        private const string cszXmlValue = "value";
        private const string cszXmlValues = "values";
        private const string cszXmlIn = "in";
        private const string cszXmlOut = "out";
        private const string cszXmlNumber = "number";
        #endregion

        #region fields

        /// <summary>
        /// DataSet interne du BLEFentelin : xc_tables, xc_dico et xc_fentelin
        /// </summary>
        private DataSet dsFentelin = null;
        /// <summary>
        /// Created by FillSchema on the connection passed to Load; Fill and the save step of Import
        /// reuse them, so they stay bound to that connection until the next Load.
        /// </summary>
        private DbDataAdapterXC_TABLES daXC_TABLES;
        private DbDataAdapterXC_DICO daXC_DICO;
        private DbDataAdapterXC_FENTELIN daXC_FENTELIN;

        #endregion

        #region singleton
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static BLEFentelin instance = null;

        /// <summary>
        /// Creates the instance on the first call only; the DataSet is not loaded here but on first
        /// use of a collection property.
        /// </summary>
        public static BLEFentelin GetInstance()
        {
            if (instance == null)
            {
                instance = new BLEFentelin();
            }
            return instance;
        }

        /// <summary>
        /// appelee a la fin du domaine Fentelin pour mettre a null l'instance
        /// </summary>
        public static void DeleteInstance()
        {
            // The next GetInstance builds a new object with no DataSet, so its data is read again
            // from the database when it is next used.
            instance = null;
        }

        #endregion

        #region constructor
        private BLEFentelin()
        {
        }

        #endregion

        #region table schema and dataset
        /// <summary>
        /// Loads only once: while dsFentelin is set, later calls do nothing, so later database
        /// changes appear only after Refresh, Import or an explicit Load.
        /// </summary>
        private void InitializeDataSet()
        {
            if (dsFentelin == null)
            {
                // The opened connection is handed to Load, whose adapters keep it for later Fill
                // calls.
                DbConnection conn = UMAPIConnection.CreateAndOpenDbConnection("", "", true);
                Load(conn);
            }
        }
        /// <summary>
        /// FillSchema must run before Fill, since it creates the DataSet and the adapters that Fill
        /// uses; calling Load again discards the previous DataSet and adapters.
        /// </summary>
        public void Load(DbConnection connection)
        {
            FillSchema(connection);
            Fill();
        }

        private void FillSchema(DbConnection connection)
        {
            // A new DataSet replaces any earlier one, so references taken from DSFentelin before
            // this call keep pointing at the old data.
            dsFentelin = new DataSet("fentelin");

            daXC_TABLES = new DbDataAdapterXC_TABLES(connection);
            daXC_TABLES.FillSchema(dsFentelin);

            daXC_DICO = new DbDataAdapterXC_DICO(connection);
            daXC_DICO.FillSchema(dsFentelin);

            daXC_FENTELIN = new DbDataAdapterXC_FENTELIN(connection);
            daXC_FENTELIN.FillSchema(dsFentelin);

            // Making ID_TABLE the primary key of XC_TABLES keeps its values unique in memory, so
            // adding a row whose id is already present throws at Rows.Add.
            dsFentelin.Tables[Schema.XC_TABLES].PrimaryKey = new DataColumn[] { dsFentelin.Tables[Schema.XC_TABLES].Columns[Schema.COL_ID_TABLE] };
        }

        /// <summary>
        /// Each adapter fills the DataSet table whose name it was given in its constructor.
        /// </summary>
        private void Fill()
        {
            daXC_TABLES.Fill(dsFentelin);
            daXC_DICO.Fill(dsFentelin);
            daXC_FENTELIN.Fill(dsFentelin);
        }

        /// <summary>
        /// Returns null until the DataSet has been loaded; reading this property does not trigger
        /// loading.
        /// </summary>
        public DataSet DSFentelin
        {
            get
            {
                return dsFentelin;
            }
        }

        #endregion

        #region BLE collections
        /// <summary>
        /// collection des tables a mapper
        /// </summary>
        public BLEItemFentelinTableCollection TableCollection
        {
            get
            {
                // Makes sure the DataSet is loaded before the collection singleton is handed out.
                InitializeDataSet();
                return BLEItemFentelinTableCollection.GetInstance();
            }
        }

        /// <summary>
        /// collection des infos sur les tables existantes et les colonnes a mapper
        /// </summary>
        public BLEItemFentelinTableInfoCollection TableInfoCollection
        {
            get
            {
                InitializeDataSet();
                return BLEItemFentelinTableInfoCollection.GetInstance();
            }
        }

        /// <summary>
        /// collection des infos sur les tables existantes et les colonnes a mapper
        /// </summary>
        [BLEView(BLEFentelin.cszBLEViewFentelinDesign)]
        [UMAPIPermission(601)]
        public BLEItemFentelinTableInfoCollection Design
        {
            get
            {
                // Design and Open expose the same collections under their own view names and
                // permission attributes, and add no logic of their own.
                return TableInfoCollection;
            }
        }

        /// <summary>
        /// collection des tables a mapper
        /// </summary>
        [BLEView(BLEFentelin.cszBLEViewFentelinOpen)]
        [UMAPIPermission(601)]
        public BLEItemFentelinTableCollection Open
        {
            get
            {
                return TableCollection;
            }
        }

        /// <summary>
        /// Mapping de la table RIBs a l'identique
        /// </summary>
        [BLEView(BLEFentelin.cszBLEViewFentelinIBANTable)]
        [UMAPIPermission(615)]
        public BLEItemFentelinTable IBANTable
        {
            get
            {
                InitializeDataSet();
                // The table is looked up by the name RIBs in the collection, after the DataSet has
                // been loaded.
                return BLEItemFentelinTableCollection.GetInstance().GetTable("RIBs");
            }
        }
        #endregion

        public void Refresh()
        {
            // Does nothing before the first load; otherwise the existing adapters refill the
            // current DataSet, then both collections refresh, and the InitializeDataSet call
            // inside each property is a no-op at this point.
            if (dsFentelin != null)
            {
                Fill();
                TableInfoCollection.Refresh();
                TableCollection.Refresh();
            }
        }

        public void CheckAvailability()
        {
        }

        /// <summary>
        /// Adds an unsaved XC_TABLES row with the next free id and returns that id. The id is one
        /// more than the largest ID_TABLE held in memory: with ids 1, 3 and 7 the new id is 8, and
        /// with no rows it is 1. An empty description is stored as a single space.
        /// </summary>
        public int NewRowInXC_TABLES(string name, int nb_cols, string description)
        {
            int newID = 1;
            DataTable table = dsFentelin.Tables[Schema.XC_TABLES];
            if (table.Rows.Count > 0)
            {
                DataView view = new DataView(table);
                // Sorting ascending puts the largest id in the last view row, which is read below.
                view.Sort = string.Format("{0} ASC", Schema.COL_ID_TABLE);
                if (view.Count > 0)
                {
                    DataRowView maxRow = view[view.Count - 1];
                    newID = 1 + Convert.ToInt32(maxRow[Schema.COL_ID_TABLE]);
                }
            }
            DataRow newRow = table.NewRow();
            newRow[Schema.COL_ID_TABLE] = newID;
            newRow[Schema.COL_NB_COLS] = nb_cols;
            newRow[Schema.COL_NOM] = name;
            newRow[Schema.COL_DESCRIPTION] = (description.Length > 0 ? description : " ");
            log.DebugFormat("table:{0} id:{1}", name, newID);
            // The row is only marked Added in memory; it reaches the database when the table's
            // changes go through its adapter, as Import does.
            table.Rows.Add(newRow);
            return newID;
        }
        /// <summary>
        /// Adds an unsaved XC_DICO row and returns its column id, numbered per table. The filter
        /// keeps only the rows of idTable, so if table 2 has columns 1 and 2 the new one gets 3. A
        /// table with no columns yet starts at 1, even when other tables have rows.
        /// </summary>
        public int NewRowInXC_DICO(int idTable, string columnName, ColumnType columnType)
        {
            int newID = 1;
            DataTable table = dsFentelin.Tables[Schema.XC_DICO];
            if (table.Rows.Count > 0)
            {
                DataView view = new DataView(table);
                view.RowFilter = string.Format("{0}={1}", Schema.COL_ID_TABLE, idTable);

                view.Sort = string.Format("{0} ASC", Schema.COL_ID_COL);
                if (view.Count > 0)
                {
                    DataRowView maxRow = view[view.Count - 1];
                    newID = 1 + Convert.ToInt32(maxRow[Schema.COL_ID_COL]);
                }
            }
            DataRow newRow = table.NewRow();
            newRow[Schema.COL_ID_TABLE] = idTable;
            newRow[Schema.COL_ID_COL] = newID;
            newRow[Schema.COL_NAME_COL] = columnName;
            // The enum goes into the INOUT column, where Output is 0 and Input is 1; Export later
            // writes out these same numbers.
            newRow[cszXmlInOut] = columnType;
            log.DebugFormat("table:{0} column:{1} type:{2}", idTable, columnName, columnType.ToString());
            table.Rows.Add(newRow);
            return newID;
        }
        /// <summary>
        /// Adds an unsaved XC_FENTELIN row that maps newInput to newOutput for idTable; it
        /// generates no id, and Import catches and logs any exception thrown by the add.
        /// </summary>
        public void NewRowInXC_FENTELIN(int idTable, string newInput, string newOutput)
        {
            DataTable table = DSFentelin.Tables[Schema.XC_FENTELIN];
            DataRow newRow = table.NewRow();
            newRow[Schema.COL_ID_TABLE] = idTable;
            newRow[Schema.COL_INPUT] = newInput;
            newRow[Schema.COL_OUTPUT] = newOutput;
            log.DebugFormat("table:{0} in:{1} out:{2}", idTable, newInput, newOutput);
            table.Rows.Add(newRow);
        }
        /// <summary>
        /// lecture d'un xml complet
        /// </summary>
        public void Import(string file)
        {
            // When the file does not exist, Import returns without loading or changing anything.
            if (System.IO.File.Exists(file))
            {
                // The DataSet and adapters are rebuilt on a fresh connection. Existing names and
                // mappings are then checked against the current database contents, and the
                // transaction below belongs to the same connection the adapters use.
                DbConnection conn = UMAPIConnection.CreateAndOpenDbConnection("", "", true);
                Load(conn);

                DataTable newTableXC_TABLES = dsFentelin.Tables[Schema.XC_TABLES];
                DataTable newTableXC_DICO = dsFentelin.Tables[Schema.XC_DICO];
                DataTable newTableXC_FENTELIN = dsFentelin.Tables[Schema.XC_FENTELIN];

                XmlTextReader reader = new XmlTextReader(file);
                // With no resolver, neither the reader nor the document fetches external DTDs or
                // entities named in the file.
                reader.XmlResolver = null;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(reader);

                // Expected layout, as Export writes it: table elements with name and description
                // attributes, each holding columns/column elements with name and INOUT, and
                // values/value elements with in and out.
                foreach (XmlNode xmlTable in xmlDoc.SelectNodes("//" + cszXmlTable))
                {
                    string tableName = xmlTable.Attributes[cszXmlName].Value;
                    string tableDescription = xmlTable.Attributes[cszXmlDescription].Value;
                    log.DebugFormat("table:{0} '{1}'", tableName, tableDescription);

                    // idTable stays -1 when no row has this name or when the lookup throws, and -1
                    // then means the table is new.
                    int idTable = -1;
                    try
                    {
                        // Single quotes are doubled for the DataTable filter, so a name such as
                        // l'an becomes NOM='l''an'.
                        string filterId = string.Format("{0}='{1}'", Schema.COL_NOM, tableName.Replace("'", "''"));
                        DataRow[] motKeyRows = newTableXC_TABLES.Select(filterId);
                        if (motKeyRows.Length > 0)
                        {
                            idTable = Convert.ToInt32(motKeyRows[0][Schema.COL_ID_TABLE]);
                        }
                    }
                    catch { }

                    // A new table first gets its XC_TABLES row, with NB_COLS set to the number of
                    // column elements found. It then gets one XC_DICO row per column and one
                    // XC_FENTELIN row per value.
                    if (idTable == -1)
                    {
                        XmlNodeList xmlColumns = xmlTable.SelectNodes("columns//" + cszXmlColumn);
                        idTable = NewRowInXC_TABLES(tableName, xmlColumns.Count, tableDescription);
                        foreach (XmlNode xmlColumn in xmlColumns)
                        {
                            string nameColumn = xmlColumn.Attributes[cszXmlName].Value;
                            string nameInOut = xmlColumn.Attributes[cszXmlInOut].Value;
                            log.DebugFormat("column:{0} in/out:{1}", nameColumn, nameInOut);
                            // Only the string 1 means Input; any other INOUT value, including 0,
                            // gives Output, matching the 1 and 0 that Export writes.
                            ColumnType columType = (nameInOut == "1" ? ColumnType.Input : ColumnType.Output);
                            NewRowInXC_DICO(idTable, nameColumn, columType);
                        }
                        foreach (XmlNode xmlValue in xmlTable.SelectNodes("values//" + cszXmlValue))
                        {
                            string nameIn = xmlValue.Attributes[cszXmlIn].Value;
                            string nameOut = xmlValue.Attributes[cszXmlOut].Value;
                            try
                            {
                                NewRowInXC_FENTELIN(idTable, nameIn, nameOut);
                            }
                            catch
                            {
                                log.ErrorFormat("the XC_FENTELIN row '{0}' '{1}' '{2}' already exists", idTable, nameIn, nameOut);
                            }
                        }
                    }
                    else
                    {
                        // For a table that already exists, its columns and table row are left as
                        // they are. A value is added only when the table has no mapping yet with
                        // the same input, so existing outputs are not overwritten by the file.
                        foreach (XmlNode xmlValue in xmlTable.SelectNodes("values//" + cszXmlValue))
                        {
                            string nameIn = xmlValue.Attributes[cszXmlIn].Value;
                            string nameOut = xmlValue.Attributes[cszXmlOut].Value;
                            string filter = string.Format("{0}={1} AND {2}='{3}'", Schema.COL_ID_TABLE, idTable, Schema.COL_INPUT, nameIn.Replace("'", "''"));
                            if (newTableXC_FENTELIN.Select(filter).Length == 0)
                            {
                                try
                                {
                                    NewRowInXC_FENTELIN(idTable, nameIn, nameOut);
                                }
                                catch
                                {
                                    log.ErrorFormat("the XC_FENTELIN row '{0}' '{1}' '{2}' already exists", idTable, nameIn, nameOut);
                                }
                            }
                        }
                    }
                }

                if (reader != null)
                    reader.Close();

                // All three tables are saved in one transaction with XC_TABLES first, so XC_DICO
                // and XC_FENTELIN rows that carry a new ID_TABLE are written after the XC_TABLES
                // row that carries it.
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    // GetChanges returns null when the table has no added, modified or deleted
                    // rows, and that table is then skipped.
                    DataTable tableChanges = newTableXC_TABLES.GetChanges();
                    if (tableChanges != null)
                    {
                        daXC_TABLES.Update(tableChanges, trans);
                        newTableXC_TABLES.AcceptChanges();
                    }
                    tableChanges = newTableXC_DICO.GetChanges();
                    if (tableChanges != null)
                    {
                        daXC_DICO.Update(tableChanges, trans);
                        newTableXC_DICO.AcceptChanges();
                    }
                    tableChanges = newTableXC_FENTELIN.GetChanges();
                    if (tableChanges != null)
                    {
                        daXC_FENTELIN.Update(tableChanges, trans);
                        newTableXC_FENTELIN.AcceptChanges();
                    }
                    trans.Commit();
                    DSFentelin.AcceptChanges();
                }
                catch (DbException)
                {
                    // On a database error the transaction is rolled back, pending in-memory
                    // changes are rejected and the exception is rethrown; the connection is closed
                    // in the finally block either way.
                    trans.Rollback();
                    DSFentelin.RejectChanges();
                    throw;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// ecrire dans un xml
        /// </summary>
        public void Export(string file)
        {
            // Writes one table element per XC_TABLES row under a tables root, each with its
            // columns and its value mappings. The file is written in UTF-8 with four-space
            // indentation, and an existing file is overwritten.
            XmlTextWriter tw = new XmlTextWriter(file, System.Text.Encoding.UTF8);
            tw.Formatting = Formatting.Indented;
            tw.Indentation = 4;
            tw.WriteStartDocument();
            tw.WriteStartElement(cszXmlTables);

            DataTable tableMotsCles = dsFentelin.Tables[Schema.XC_TABLES];
            DataTable tableValeurs = DSFentelin.Tables[Schema.XC_FENTELIN];
            DataTable tableColonnes = dsFentelin.Tables[Schema.XC_DICO];
            if (tableMotsCles.Rows.Count > 0)
            {
                foreach (DataRow drMotCle in tableMotsCles.Rows)
                {
                    int idMC = Convert.ToInt32(drMotCle[Schema.COL_ID_TABLE]);
                    tw.WriteStartElement(cszXmlTable);
                    tw.WriteAttributeString(cszXmlName, drMotCle[Schema.COL_NOM].ToString());
                    tw.WriteAttributeString(cszXmlDescription, drMotCle[Schema.COL_DESCRIPTION].ToString());

                    tw.WriteStartElement(cszXmlColumns);
                    // Columns are selected by the table id and sorted by ID_COL, and their number
                    // attribute carries that ID_COL; Import reads name and INOUT but not number.
                    foreach (DataRow drCol in tableColonnes.Select(string.Format("{0} = {1}", Schema.COL_ID_TABLE, idMC), string.Format("{0} ASC", Schema.COL_ID_COL)))
                    {
                        tw.WriteStartElement(cszXmlColumn);
                        tw.WriteAttributeString(cszXmlNumber, Convert.ToInt32(drCol[Schema.COL_ID_COL]).ToString());
                        tw.WriteAttributeString(cszXmlName, (string)drCol[Schema.COL_NAME_COL]);
                        // INOUT is written as an integer, 1 for Input and 0 for Output.
                        tw.WriteAttributeString(cszXmlInOut, Convert.ToInt32(drCol[cszXmlInOut]).ToString());
                        tw.WriteEndElement();
                    }
                    tw.WriteEndElement(); //cszXmlColumns

                    tw.WriteStartElement(cszXmlValues);
                    foreach (DataRow drCorr in tableValeurs.Select(string.Format("{0} = {1}", Schema.COL_ID_TABLE, idMC)))
                    {
                        tw.WriteStartElement(cszXmlValue);
                        tw.WriteAttributeString(cszXmlIn, (string)drCorr[Schema.COL_INPUT]);
                        // A null OUTPUT is written as an empty out attribute, so every value
                        // element has both in and out for Import to read.
                        if (!Convert.IsDBNull(drCorr[Schema.COL_OUTPUT]))
                        {
                            tw.WriteAttributeString(cszXmlOut, (string)drCorr[Schema.COL_OUTPUT]);
                        }
                        else
                        {
                            tw.WriteAttributeString(cszXmlOut, "");
                        }
                        tw.WriteEndElement();
                    }
                    tw.WriteEndElement(); //cszXmlValues

                    tw.WriteEndElement(); //cszXmlTable
                }
            }
            tw.Flush();
            tw.Close();
        }
    }
}
