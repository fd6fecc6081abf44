using System;
using System.Linq;
using System.Windows.Forms;
using fenvatec.ActionWindow;
using MibeVio.Fentelin;
using Xunit;
using static Tests.WizardsTests;

namespace Tests
{
	public partial class ActionsTests
	{
		// Fentelin: two columns added to a table, a mapping added and deleted, then a column deleted.
		[Fact]
		public void FentelinColumnsAndMappings()
		{
			BLEFentelin fentelin = BLEFentelin.GetInstance();
			BLEItemFentelinTableInfo table = fentelin.Design.AddTable("ACTMAP", "codes");
			try
			{
				Assert.Empty(Ok("FentelinAddColumn", table, f => { }));
				Assert.Equal(0, Convert.ToInt32(Scalar("SELECT NB_COLS FROM XC_TABLES WHERE ID_TABLE = ?", table.ID)));
				Ok("FentelinAddColumn", table, f => Set(f, "textBoxMandatoryName", "CODE"));
				Ok("FentelinAddColumn", table, f => { Set(f, "textBoxMandatoryName", "LABEL"); ((ComboBox)Field(f, "listBoxColumnType")).SelectedIndex = 1; });
				Assert.Equal(2, Convert.ToInt32(Scalar("SELECT NB_COLS FROM XC_TABLES WHERE ID_TABLE = ?", table.ID)));
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT INOUT FROM XC_DICO WHERE ID_TABLE = ? AND NAME_COL = ?", table.ID, "CODE")));

				BLEItemFentelinTable mappings = fentelin.Open.GetTable("ACTMAP");
				Action<frmActionWindow> label = f => ((Control)Field(f, "clientZone")).Controls["textBoxLABEL"].Text = "Euro";
				Assert.Empty(Ok("FentelinAddMapping", mappings, label));
				Assert.Null(Scalar("SELECT OUTPUT FROM XC_FENTELIN WHERE ID_TABLE = ?", table.ID));
				Ok("FentelinAddMapping", mappings, f => { label(f); ((Control)Field(f, "clientZone")).Controls["textBoxMandatoryCODE"].Text = "EUR"; });
				Assert.Equal("Euro", Scalar("SELECT OUTPUT FROM XC_FENTELIN WHERE ID_TABLE = ? AND INPUT = ?", table.ID, "EUR"));

				Ok("FentelinDeleteMapping", (BLEItemFentelinMapping)mappings[0], f => { });
				Assert.Null(Scalar("SELECT OUTPUT FROM XC_FENTELIN WHERE ID_TABLE = ?", table.ID));
				Ok("FentelinDeleteColumn", Find<BLEItemFentelinColumn>(table.Columns, "LABEL"), f => { });
				Assert.Equal(1, Convert.ToInt32(Scalar("SELECT NB_COLS FROM XC_TABLES WHERE ID_TABLE = ?", table.ID)));
				Assert.Null(Scalar("SELECT ID_COL FROM XC_DICO WHERE ID_TABLE = ? AND NAME_COL = ?", table.ID, "LABEL"));
			}
			finally
			{
				table.Remove();
			}
		}
	}
}
