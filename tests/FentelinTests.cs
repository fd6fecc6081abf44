/*
 * Tests of the table-mapping layer, whose designs and mappings persist in the workgroup's
 * database. Reload discards the singleton and builds a new one, so every check after it reads what
 * the database holds rather than what the session kept. Find and Columns turn a design into names
 * and a short text for assertions, and AddCurrencies builds the Currencies table with one mapping.
 * UmapiDatabase.Create starts each test from a database that, as the assertions show, already
 * holds a table RIBs.
 */
using System.Data;
using System.IO;
using MibeVio.Fentelin;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Shares its xunit collection with the database tests, so the two classes never run in
	/// parallel.
	/// </summary>
	[Collection("XDLO store")]
	public class FentelinTests
	{
		// Fentelin as it is read from the workgroup's database when the domain opens anew.
		static BLEFentelin Reload()
		{
			BLEFentelin.DeleteInstance();
			return BLEFentelin.GetInstance();
		}

		static BLEItemFentelinTableInfo Find(BLEFentelin fentelin, string name)
		{
			// Linear search by name; null when no table has it.
			foreach (BLEItemFentelinTableInfo table in fentelin.Design)
				if ((string)table.Name == name)
					return table;
			return null;
		}

		static string Columns(BLEItemFentelinTableInfo table)
		{
			string columns = "";
			// For Currencies this gives "CODE:in NAME:out": each column adds a trailing space,
			// which Trim removes at the end.
			foreach (BLEItemFentelinColumn column in table.Columns)
				columns += (string)column.Name + (column.ColumnType == ColumnType.Input ? ":in " : ":out ");
			return columns.Trim();
		}

		static BLEItemFentelinTableInfo AddCurrencies()
		{
			// The reload comes first so the table is added to a design read from the database; the
			// EUR to Euro mapping is then added through the Open view, found by table name.
			BLEItemFentelinTableInfo table = Reload().Design.AddTable("Currencies", "ISO codes");
			table.AddColumn("CODE", ColumnType.Input);
			table.AddColumn("NAME", ColumnType.Output);
			BLEFentelin.GetInstance().Open.GetTable("Currencies").AddMapping(new BLEItemFentelinField[] {
				new BLEItemFentelinField("CODE", "EUR", ColumnType.Input), new BLEItemFentelinField("NAME", "Euro", ColumnType.Output) });
			return table;
		}

		[Fact]
		public void DesignChangesAreInTheDatabase()
		{
			UmapiDatabase.Create();
			// The table's ID is kept for the row lookups in the dataset's tables further on.
			int id = AddCurrencies().ID;
			// A name the database already holds is refused, and the next table is added all the same.
			Assert.ThrowsAny<System.Exception>(() => BLEFentelin.GetInstance().Design.AddTable("RIBs", ""));
			Assert.NotNull(BLEFentelin.GetInstance().Design.AddTable("Rates", ""));
			// After a reload, the table shows its two columns in creation order, and its first
			// mapping is named after its input value, with the output in field 1.
			BLEItemFentelinTableInfo table = Find(Reload(), "Currencies");
			Assert.Equal("CODE:in NAME:out", Columns(table));
			BLEItemFentelinMapping mapping = (BLEItemFentelinMapping)BLEFentelin.GetInstance().Open.GetTable(id)[0];
			Assert.Equal("EUR", (string)mapping.Name);
			Assert.Equal("Euro", mapping.Fields[1].Value);

			// Update changes both name and description, so the table is looked up as Money
			// afterwards.
			table.Update("Money", "Currency names");
			table = Find(Reload(), "Money");
			Assert.Equal("Currency names", (string)table.Description);

			// A column added in this session, to columns not read yet, comes last; removed, it leaves the mappings as before.
			// Then the input column goes, its mappings merge.
			BLEItemFentelinColumn symbol = table.AddColumn("SYMBOL", ColumnType.Input);
			Assert.Equal("CODE:in NAME:out SYMBOL:in", Columns(table));
			symbol.Remove();
			// After the removal, the table's single value row still holds EUR as input.
			Assert.Equal("EUR", Assert.Single(BLEFentelin.GetInstance().DSFentelin.Tables[Schema.XC_FENTELIN].Select("ID_TABLE=" + id))[Schema.COL_INPUT]);
			// Deleting the input column CODE leaves one column; the value row stays, but its input
			// becomes empty while the output keeps Euro.
			table.DeleteColumn("CODE");
			BLEFentelin fentelin = Reload();
			table = Find(fentelin, "Money");
			Assert.Equal("NAME:out", Columns(table));
			DataRow row = fentelin.DSFentelin.Tables[Schema.XC_TABLES].Rows.Find(id);
			Assert.Equal(1, row[Schema.COL_NB_COLS]);
			DataRow value = Assert.Single(fentelin.DSFentelin.Tables[Schema.XC_FENTELIN].Select("ID_TABLE=" + id));
			Assert.Equal("", value[Schema.COL_INPUT]);
			Assert.Equal("Euro", value[Schema.COL_OUTPUT]);

			// Removing the table deletes its dictionary and value rows, and the other table RIBs
			// is left.
			table.Remove();
			fentelin = Reload();
			Assert.Null(Find(fentelin, "Money"));
			Assert.NotNull(Find(fentelin, "RIBs"));
			Assert.Empty(fentelin.DSFentelin.Tables[Schema.XC_DICO].Select("ID_TABLE=" + id));
			Assert.Empty(fentelin.DSFentelin.Tables[Schema.XC_FENTELIN].Select("ID_TABLE=" + id));
		}

		[Fact]
		public void ExportedDesignImportsIntoAnEmptyDatabase()
		{
			UmapiDatabase.Create();
			AddCurrencies();
			string file = Path.GetTempFileName();
			// Exports the freshly filled design and mappings; the database is then recreated and
			// the file imported into it.
			BLEFentelin.GetInstance().Open.Export(file);

			UmapiDatabase.Create();
			Reload().Open.Import(file);
			BLEFentelin fentelin = Reload();
			// Two tables after the import, Currencies and RIBs, with the description, column count
			// and mapping checked against what was exported.
			Assert.Equal(2, fentelin.Design.Count);
			BLEItemFentelinTableInfo table = Find(fentelin, "Currencies");
			Assert.Equal("ISO codes", (string)table.Description);
			Assert.Equal("CODE:in NAME:out", Columns(table));
			Assert.Equal(2, fentelin.DSFentelin.Tables[Schema.XC_TABLES].Rows.Find(table.ID)[Schema.COL_NB_COLS]);
			BLEItemFentelinMapping mapping = (BLEItemFentelinMapping)fentelin.Open.GetTable(table.ID)[0];
			Assert.Equal("EUR", (string)mapping.Name);
			Assert.Equal("Euro", mapping.Fields[1].Value);
			Assert.Equal("RIB:in IBAN:out", Columns(Find(fentelin, "RIBs")));
		}
	}
}
