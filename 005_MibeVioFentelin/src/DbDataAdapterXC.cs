/*
 * Wraps one DbDataAdapter per table, with a subclass for each of XC_TABLES, XC_DICO and
 * XC_FENTELIN. Each subclass builds a select-all adapter on the given connection, together with
 * its insert, delete and, where present, update commands. The base class fills a DataSet table
 * named after the table and pushes a table's changes back, optionally inside a transaction. Schema
 * holds the table and column names, the parameter definitions the commands use and a filter
 * builder for XC_FENTELIN rows.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using UMAPILib;

namespace MibeVio.Fentelin {
    /// <summary>
    /// Subclasses set dbDataAdapter and the commands in their constructors; the base class keeps
    /// the commands so that Update can attach a transaction to them.
    /// </summary>
    public class DbDataAdapterXC {
        protected DbDataAdapter dbDataAdapter;
        protected DbCommand insertCommand;
        protected DbCommand deleteCommand;
        protected DbCommand updateCommand;

        /// <summary>
        /// Name of the DataSet table that Fill and FillSchema target; BLEFentelin reads the tables
        /// back by the Schema names, so the two must match.
        /// </summary>
        protected string table;

        public DbDataAdapterXC(string table) {
            this.table = table;
        }

        public void Fill(DataSet dataSet) {
            dbDataAdapter.Fill(dataSet, table);
        }

        public void FillSchema(DataSet dataSet) {
            // SchemaType.Source takes the columns and types as the database reports them, before
            // any rows are read.
            dbDataAdapter.FillSchema(dataSet,SchemaType.Source,table);
        }

        public void Update(DataTable changes) {
            dbDataAdapter.Update(changes);
        }

        /// <summary>
        /// Each command that exists is enlisted in the transaction before the adapter runs, because
        /// a command used on a connection with a pending transaction has to carry that transaction.
        /// Commands left null, such as the XC_TABLES update, are skipped.
        /// </summary>
        public void Update(DataTable changes, DbTransaction transaction) {
            if (insertCommand != null) {
                insertCommand.Transaction = transaction;
            }
            if (deleteCommand != null) {
                deleteCommand.Transaction = transaction;
            }
            if (updateCommand != null) {
                updateCommand.Transaction = transaction;
            }
            Update(changes);
        }
    }

    public class DbDataAdapterXC_DICO : DbDataAdapterXC {

        /// <summary>
        /// Passes the literal XC_DICO, the same value as Schema.XC_DICO.
        /// </summary>
        public DbDataAdapterXC_DICO(DbConnection connection)
            : base("XC_DICO") {
            dbDataAdapter = connection.CreateDataAdapter("select * from " + Schema.XC_DICO);

            // The ? marks carry no names, so the parameters are added in the same order as the
            // marks in the command text: ID_TABLE, ID_COL, NAME_COL, INOUT.
            insertCommand = connection.CreateCommand();
            insertCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
            insertCommand.ParametersAdd(Schema.DbParameter_COL_ID_COL);
            insertCommand.ParametersAdd(Schema.DbParameter_COL_NAME_COL);
            insertCommand.ParametersAdd(Schema.DbParameter_COL_INOUT);
            insertCommand.SetCommandText(string.Format(
                "INSERT INTO {0} ({1}, {2}, {3}, {4}) VALUES (?, ?, ?, ?)"
                , Schema.XC_DICO
                , Schema.COL_ID_TABLE
                , Schema.COL_ID_COL
                , Schema.COL_NAME_COL
                , Schema.COL_INOUT));
            dbDataAdapter.InsertCommand = insertCommand;


            // Rows are deleted by the pair ID_TABLE and ID_COL, which together identify a column.
            deleteCommand = connection.CreateCommand();
            deleteCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
            deleteCommand.ParametersAdd(Schema.DbParameter_COL_ID_COL);
            deleteCommand.SetCommandText(string.Format(
                "DELETE {0} WHERE {1}=? AND {2}=?"
                , Schema.XC_DICO
                , Schema.COL_ID_TABLE
                , Schema.COL_ID_COL));
            dbDataAdapter.DeleteCommand = deleteCommand;

            updateCommand = connection.CreateCommand();
            // The update changes only NAME_COL; SET comes first in the text, so its parameter is
            // added before the two key parameters.
            updateCommand.ParametersAdd(Schema.DbParameter_COL_NAME_COL);
            updateCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
            updateCommand.ParametersAdd(Schema.DbParameter_COL_ID_COL);
            updateCommand.SetCommandText(string.Format(
                "UPDATE {0} SET {1}=? WHERE {2}=? AND {3}=?"
                , Schema.XC_DICO
                , Schema.COL_NAME_COL
                , Schema.COL_ID_TABLE
                , Schema.COL_ID_COL));
            dbDataAdapter.UpdateCommand = updateCommand;
        }
    }
    public class DbDataAdapterXC_TABLES : DbDataAdapterXC {

        /// <summary>
        /// XC_TABLES gets insert and delete commands but no update command, so its updateCommand
        /// field stays null.
        /// </summary>
        public DbDataAdapterXC_TABLES(DbConnection connection) : base(Schema.XC_TABLES) {
            dbDataAdapter = connection.CreateDataAdapter("select * from " + Schema.XC_TABLES);

            insertCommand = connection.CreateCommand();
            insertCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
            insertCommand.ParametersAdd(Schema.DbParameter_COL_NB_COLS);
            insertCommand.ParametersAdd(Schema.DbParameter_COL_NOM);
            insertCommand.ParametersAdd(Schema.DbParameter_COL_DESCRIPTION);
            insertCommand.SetCommandText(string.Format(
                "INSERT INTO {0} ({1}, {2}, {3}, {4}) VALUES (?, ?, ?, ?)"
                , Schema.XC_TABLES
                , Schema.COL_ID_TABLE
                , Schema.COL_NB_COLS
                , Schema.COL_NOM
                , Schema.COL_DESCRIPTION));
            dbDataAdapter.InsertCommand = insertCommand;

            // Deletes by ID_TABLE alone.
            deleteCommand = connection.CreateCommand();
            deleteCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
            deleteCommand.SetCommandText(string.Format(
                "DELETE {0} WHERE {1}=?"
                , Schema.XC_TABLES
                , Schema.COL_ID_TABLE));
            dbDataAdapter.DeleteCommand = deleteCommand;
        }
    }
    public class DbDataAdapterXC_FENTELIN : DbDataAdapterXC {

        public DbDataAdapterXC_FENTELIN(DbConnection connection) : base(Schema.XC_FENTELIN) {
            dbDataAdapter = connection.CreateDataAdapter("select * from " + Schema.XC_FENTELIN);

            insertCommand = connection.CreateCommand();
            insertCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
            insertCommand.ParametersAdd(Schema.DbParameter_COL_INPUT);
            insertCommand.ParametersAdd(Schema.DbParameter_COL_OUTPUT);
            insertCommand.SetCommandText(string.Format(
                "INSERT INTO {0} ({1}, {2}, {3}) VALUES (?, ?, ?)"
                , Schema.XC_FENTELIN
                , Schema.COL_ID_TABLE
                , Schema.COL_INPUT
                , Schema.COL_OUTPUT));
            dbDataAdapter.InsertCommand = insertCommand;

            // A mapping row is identified by ID_TABLE and INPUT, the same pair Import checks
            // before it adds a value.
            deleteCommand = connection.CreateCommand();
            deleteCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
            deleteCommand.ParametersAdd(Schema.DbParameter_COL_INPUT);
            deleteCommand.SetCommandText(string.Format(
                "DELETE {0} WHERE ( {1} = ? ) AND ( {2} = ?)"
                , Schema.XC_FENTELIN
                , Schema.COL_ID_TABLE
                , Schema.COL_INPUT));
            dbDataAdapter.DeleteCommand = deleteCommand;

            updateCommand = connection.CreateCommand();
            // Only OUTPUT is updated; the parameter order OUTPUT, ID_TABLE, INPUT follows the
            // order of the ? marks.
            updateCommand.ParametersAdd(Schema.DbParameter_COL_OUTPUT);
            updateCommand.ParametersAdd(Schema.DbParameter_COL_ID_TABLE);
            updateCommand.ParametersAdd(Schema.DbParameter_COL_INPUT);
            updateCommand.SetCommandText(string.Format(
                "UPDATE {0} SET {1}=? WHERE {2}=? AND {3}=?"
                , Schema.XC_FENTELIN
                , Schema.COL_OUTPUT
                , Schema.COL_ID_TABLE
                , Schema.COL_INPUT));
            dbDataAdapter.UpdateCommand = updateCommand;
        }
    }

    /// <summary>
    /// Constants for table and column names and factories for the command parameters; the nested
    /// classes group the same column names by table.
    /// </summary>
    public class Schema {

        #region tables

        public const string XC_TABLES = "XC_TABLES";
        public const string XC_DICO = "XC_DICO";
        public const string XC_FENTELIN = "XC_FENTELIN";

        /// <summary>
        /// Aliases with the same values as the three table names.
        /// </summary>
        public const string TableXC_TABLES = XC_TABLES;
        public const string TableXC_DICO = XC_DICO;
        public const string TableXC_FENTELIN = XC_FENTELIN;

        #endregion

        #region columns of each table

        public static class XC_TABLESColumns {
            public const string ID_TABLE = COL_ID_TABLE;
            public const string NOM = COL_NOM;
            public const string DESCRIPTION = COL_DESCRIPTION;
            public const string NB_COLS = COL_NB_COLS;
        }

        public static class XC_DICOColumns {
            public const string ID_TABLE = COL_ID_TABLE;
            public const string ID_COL = COL_ID_COL;
            public const string NAME_COL = COL_NAME_COL;
            public const string INOUT = COL_INOUT;
        }

        public static class XC_FENTELINColumns {
            public const string ID_TABLE = COL_ID_TABLE;
            public const string INPUT = COL_INPUT;
            public const string OUTPUT = COL_OUTPUT;
        }

        #endregion

        #region fields

        public const string COL_ID_TABLE = "ID_TABLE";
        public const string COL_NOM = "NOM";
        public const string COL_DESCRIPTION = "DESCRIPTION";
        public const string COL_ID_COL = "ID_COL";
        public const string COL_NAME_COL = "NAME_COL";
        public const string COL_INOUT = "INOUT";
        public const string COL_INPUT = "INPUT";
        public const string COL_OUTPUT = "OUTPUT";
        public const string COL_NB_COLS = "NB_COLS";

        #endregion

        #region Database column definition functions

        /// <summary>
        /// Builds the same parameter as DbParameter_COL_ID_TABLE. Each parameter property returns a
        /// new UMAPIDbParameter on every read, so commands never share one parameter object. The
        /// number after the two types is 20 for NOM and NAME_COL, 50 for DESCRIPTION, 255 for INPUT
        /// and OUTPUT and 0 for the integer columns.
        /// </summary>
        public static UMAPIDbParameter DbParameter_ID_TABLE {
            get {
                return new UMAPIDbParameter(
                        COL_ID_TABLE
                        , OleDbType.Integer
                        , SqlDbType.Int
                        , 0
                        , COL_ID_TABLE);
            }
        }

        public static UMAPIDbParameter DbParameter_COL_NOM {
            get {
                return new UMAPIDbParameter(
                        COL_NOM
                        , OleDbType.VarWChar
                        , SqlDbType.NVarChar
                        , 20
                        , COL_NOM);
            }
        }
        public static UMAPIDbParameter DbParameter_COL_ID_TABLE {
            get {
                return new UMAPIDbParameter(
                        COL_ID_TABLE
                        , OleDbType.Integer
                        , SqlDbType.Int
                        , 0
                        , COL_ID_TABLE);
            }
        }
        public static UMAPIDbParameter DbParameter_COL_ID_COL {
            get {
                return new UMAPIDbParameter(
                        COL_ID_COL
                        , OleDbType.Integer
                        , SqlDbType.Int
                        , 0
                        , COL_ID_COL);
            }
        }
        public static UMAPIDbParameter DbParameter_COL_NB_COLS {
            get {
                return new UMAPIDbParameter(
                        COL_NB_COLS
                        , OleDbType.Integer
                        , SqlDbType.Int
                        , 0
                        , COL_NB_COLS);
            }
        }
        public static UMAPIDbParameter DbParameter_COL_DESCRIPTION {
            get {
                return new UMAPIDbParameter(
                        COL_DESCRIPTION
                        , OleDbType.VarWChar
                        , SqlDbType.NVarChar
                        , 50
                        , COL_DESCRIPTION);
            }
        }
        public static UMAPIDbParameter DbParameter_COL_INPUT {
            get {
                return new UMAPIDbParameter(
                        COL_INPUT
                        , OleDbType.VarWChar
                        , SqlDbType.NVarChar
                        , 255
                        , COL_INPUT);
            }
        }
        public static UMAPIDbParameter DbParameter_COL_OUTPUT {
            get {
                return new UMAPIDbParameter(
                        COL_OUTPUT
                        , OleDbType.VarWChar
                        , SqlDbType.NVarChar
                        , 255
                        , COL_OUTPUT);
            }
        }
        public static UMAPIDbParameter DbParameter_COL_NAME_COL {
            get {
                return new UMAPIDbParameter(
                        COL_NAME_COL
                        , OleDbType.VarWChar
                        , SqlDbType.NVarChar
                        , 20
                        , COL_NAME_COL);
            }
        }
        /// <summary>
        /// INOUT is an integer column; it holds the ColumnType values 0 and 1 that NewRowInXC_DICO
        /// stores.
        /// </summary>
        public static UMAPIDbParameter DbParameter_COL_INOUT {
            get {
                return new UMAPIDbParameter(
                        COL_INOUT
                        , OleDbType.Integer
                        , SqlDbType.Int
                        , 0
                        , COL_INOUT);
            }
        }

        #endregion

        #region selects
        /// <summary>
        /// Builds a DataTable filter for one mapping row: tableId 3 and input l'an give ID_TABLE=3
        /// AND INPUT='l''an', and a null input is treated as empty.
        /// </summary>
        public static string SelectXC_FENTELINInputRow(int tableId, string input) {
            return string.Format("{0}={1} AND {2}='{3}'", COL_ID_TABLE, tableId, COL_INPUT, (input ?? string.Empty).Replace("'", "''"));
        }
        #endregion
    }
}
