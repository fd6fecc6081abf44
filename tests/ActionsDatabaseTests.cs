using System;
using System.Linq;
using System.Windows.Forms;
using fenvatec.ActionWindow;
using MibeVio.Database;
using MibeVio.Fentelin;
using MibeVio.Types;
using remoteclient;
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

		// Databases: a workgroup renamed in the data-link store, its name shown first; an empty name and a name already
		// taken are refused.
		[Fact]
		public void DatabaseRenameDataLinksGroup()
		{
			BLEItemDataLinksGroup group = BLEItemDataLinksGroups.GetInstance().Add("ACTREN"), other = BLEItemDataLinksGroups.GetInstance().Add("ACTTAKEN");
			try
			{
				Assert.Empty(Ok("DatabaseRenameDataLinksGroup", group, f => Set(f, "textBoxMandatoryWorkgroupName", "")));
				Assert.NotEmpty(Ok("DatabaseRenameDataLinksGroup", group, f => Set(f, "textBoxMandatoryWorkgroupName", "ACTTAKEN")));
				Assert.NotNull(Stored("ACTREN"));
				string shown = null;
				Ok("DatabaseRenameDataLinksGroup", group, f => { shown = ((Control)Field(f, "textBoxMandatoryWorkgroupName")).Text; Set(f, "textBoxMandatoryWorkgroupName", "ACTRENAMED"); });
				Assert.Equal("ACTREN", shown);
				Assert.Null(Stored("ACTREN"));
				Assert.NotNull(Stored("ACTRENAMED"));
			}
			finally
			{
				group.Remove();
				other.Remove();
			}
		}

		// Fentelin: a table's name and description changed through its window, which starts with the current ones.
		[Fact]
		public void FentelinUpdateTable()
		{
			BLEItemFentelinTableInfo table = BLEFentelin.GetInstance().Design.AddTable("ACTUPT", "codes");
			try
			{
				Ok("FentelinUpdateTable", table, f =>
				{
					Assert.Equal(new[] { "ACTUPT", "codes" }, new[] { ((Control)Field(f, "textBoxMandatoryName")).Text, ((Control)Field(f, "textBoxDescription")).Text });
					Set(f, "textBoxMandatoryName", "ACTUPT2");
					Set(f, "textBoxDescription", "currency codes");
				});
				Assert.Equal("currency codes", Scalar("SELECT DESCRIPTION FROM XC_TABLES WHERE ID_TABLE = ? AND NOM = ?", table.ID, "ACTUPT2"));
			}
			finally
			{
				table.Remove();
			}
		}

		// Fentelin: a column renamed through its window, which starts with the current name; the mappings read
		// before name their field after the new name.
		[Fact]
		public void FentelinRenameColumn()
		{
			BLEFentelin fentelin = BLEFentelin.GetInstance();
			BLEItemFentelinTableInfo table = fentelin.Design.AddTable("ACTREN", "codes");
			try
			{
				BLEItemFentelinColumn column = table.AddColumn("CODE", ColumnType.Input);
				fentelin.Open.GetTable("ACTREN").AddMapping(new[] { new BLEItemFentelinField("CODE", "EUR", ColumnType.Input) });
				BLEItemFentelinMapping mapping = (BLEItemFentelinMapping)fentelin.Open.GetTable("ACTREN")[0];
				Ok("FentelinRenameColumn", column, f => { Assert.Equal("CODE", ((Control)Field(f, "textBoxMandatoryName")).Text); Set(f, "textBoxMandatoryName", "ISO"); });
				Assert.Equal("ISO", Scalar("SELECT NAME_COL FROM XC_DICO WHERE ID_TABLE = ?", table.ID));
				Assert.Equal("ISO", Assert.Single(mapping.Fields).ColumnName);
			}
			finally
			{
				table.Remove();
			}
		}

		// A new Fentelin view's Open tab with the table, holding the mapping EUR of its column CODE, expanded; the view
		// stays undisposed, as it stays subscribed to the BLEFentelin singleton.
		private static fenvatec.xcsmcControls.BLEItemTreeNode ExpandInOpenView(string name)
		{
			BLEFentelin.GetInstance().Open.GetTable(name).AddMapping(new[] { new BLEItemFentelinField("CODE", "EUR", ColumnType.Input) });
			fenvatec.WorkingWindow.WorkingWindowFentelin view = new fenvatec.WorkingWindow.WorkingWindowFentelin();
			((fenvatec.Controls.TabControl)Field(view, "tabControl")).SelectTabPage("tabPageOpen");
			fenvatec.xcsmcControls.BLEItemTreeNode node = ((fenvatec.xcsmcControls.BLEItemTreeView)Field(view, "tableCollectionTreeView")).Nodes
				.Cast<fenvatec.xcsmcControls.BLEItemTreeNode>().Single(n => (string)n.Item.Name == name);
			node.Expand();
			return node;
		}

		// Fentelin: a column of a table expanded in the Open view renamed, then a mapping of it updated; the view's
		// header and cells follow.
		[Fact]
		public void FentelinRenameColumnThenUpdateMappingInTheOpenView()
		{
			BLEFentelin fentelin = BLEFentelin.GetInstance();
			BLEItemFentelinTableInfo table = fentelin.Design.AddTable("ACTREV", "codes");
			try
			{
				BLEItemFentelinColumn column = table.AddColumn("CODE", ColumnType.Input);
				fenvatec.xcsmcControls.BLEItemTreeNode node = ExpandInOpenView("ACTREV");
				Ok("FentelinRenameColumn", column, f => Set(f, "textBoxMandatoryName", "CUR_CODE"));
				fenvatec.xcsmcControls.BLEItemTreeNode row = node.Nodes[0];
				Assert.Equal(new[] { "The changes have been applied." }, Ok("FentelinUpdateMapping", row.Item, f => ((Control)Field(f, "clientZone")).Controls["textBoxMandatoryCUR_CODE"].Text = "GBP"));
				Assert.Equal("CUR_CODE", node.Nodes.Columns[0].LinkLabel.Text);
				Assert.Equal("GBP", row.Properties["CUR_CODE"].Text);
			}
			finally
			{
				table.Remove();
			}
		}

		// Fentelin: a column added to a table expanded in the Open view, then a mapping of it updated; the view gets the
		// header and the cell. Deleting the column takes both away.
		[Fact]
		public void FentelinAddColumnThenUpdateMappingInTheOpenView()
		{
			BLEFentelin fentelin = BLEFentelin.GetInstance();
			BLEItemFentelinTableInfo table = fentelin.Design.AddTable("ACTADD", "codes");
			try
			{
				table.AddColumn("CODE", ColumnType.Input);
				fenvatec.xcsmcControls.BLEItemTreeNode node = ExpandInOpenView("ACTADD");
				Ok("FentelinAddColumn", table, f => { Set(f, "textBoxMandatoryName", "LABEL"); ((ComboBox)Field(f, "listBoxColumnType")).SelectedIndex = 1; });
				fenvatec.xcsmcControls.BLEItemTreeNode row = node.Nodes[0];
				Assert.Equal(new[] { "The changes have been applied." }, Ok("FentelinUpdateMapping", row.Item, f => ((Control)Field(f, "clientZone")).Controls["textBoxLABEL"].Text = "Euro"));
				Assert.Equal("LABEL", node.Nodes.Columns[1].LinkLabel.Text);
				Assert.Equal("Euro", row.Properties["LABEL"].Text);
				Ok("FentelinDeleteColumn", Find<BLEItemFentelinColumn>(table.Columns, "LABEL"), f => { });
				Assert.Equal(new[] { 1, 1 }, new[] { node.Nodes.Columns.Count, row.Properties.Count });
				// An input column deleted drops the mappings, which are read again and listed without it.
				Ok("FentelinAddColumn", table, f => Set(f, "textBoxMandatoryName", "REGION"));
				Ok("FentelinDeleteColumn", Find<BLEItemFentelinColumn>(table.Columns, "REGION"), f => { });
				Assert.Equal(new[] { "EUR" }, node.Nodes.Cast<fenvatec.xcsmcControls.BLEItemTreeNode>().Select(n => n.Properties["CODE"].Text));
			}
			finally
			{
				table.Remove();
			}
		}

		// Fentelin: a mapping's values changed through its window, whose boxes start with the current ones; the views
		// (which listen to the item as an IBLEItem) hear of the change.
		[Fact]
		public void FentelinUpdateMapping()
		{
			BLEFentelin fentelin = BLEFentelin.GetInstance();
			BLEItemFentelinTableInfo table = fentelin.Design.AddTable("ACTUPM", "codes");
			try
			{
				table.AddColumn("CODE", ColumnType.Input);
				table.AddColumn("LABEL", ColumnType.Output);
				BLEItemFentelinTable mappings = fentelin.Open.GetTable("ACTUPM");
				mappings.AddMapping(new[] { new BLEItemFentelinField("CODE", "EUR", ColumnType.Input), new BLEItemFentelinField("LABEL", "Euro", ColumnType.Output) });
				IBLEItem mapping = (BLEItemFentelinMapping)mappings[0];
				bool heard = false;
				mapping.StateChanged += item => heard = true;
				Ok("FentelinUpdateMapping", mapping, f =>
				{
					Control.ControlCollection boxes = ((Control)Field(f, "clientZone")).Controls;
					Assert.Equal(new[] { "EUR", "Euro" }, new[] { boxes["textBoxMandatoryCODE"].Text, boxes["textBoxLABEL"].Text });
					boxes["textBoxMandatoryCODE"].Text = "GBP";
					boxes["textBoxLABEL"].Text = "Pound";
				});
				Assert.Equal("Pound", Scalar("SELECT OUTPUT FROM XC_FENTELIN WHERE ID_TABLE = ? AND INPUT = ?", table.ID, "GBP"));
				Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM XC_FENTELIN WHERE ID_TABLE = ?", table.ID)));
				Assert.True(heard);
			}
			finally
			{
				table.Remove();
			}
		}

		// Databases: a DB account's login changed (not with an empty user) and its references moved to another NT account.
		[Fact]
		public void DatabaseUpdateDBAccount()
		{
			BLEItemDataLinksGroup group = BLEItemDataLinksGroups.GetInstance().Add("ACTUPD");
			try
			{
				BLEItemNTAccount first = group.AddNTAccount("act_first", false);
				group.AddNTAccount("act_second", false);
				BLEItemDataLink link = CSLink(group);
				BLEItemDBAccount account = link.Add("custom", new DBAccount("u1", "p1", enAuthorizationType.authDBMS));
				account.AddReference(first);

				Action<frmActionWindow> swap = f =>
				{
					ListView accounts = (ListView)Field(f, "listViewNTAccounts");
					accounts.Items.Cast<ListViewItem>().Single(i => i.Checked).Checked = false;
					accounts.Items.Cast<ListViewItem>().Single(i => i.Text == "ACT_SECOND").Checked = true;
				};
				Assert.Empty(Ok("DatabaseUpdateDBAccount", account, f => { swap(f); Set(f, "textBoxMandatoryUser", ""); }));
				Assert.Equal("u1", Stored("ACTUPD").GetDataLinks().Find("CS").GetDBAccounts().Find("custom").User);
				Ok("DatabaseUpdateDBAccount", account, f => { swap(f); Set(f, "textBoxMandatoryUser", "u2"); Set(f, "textBoxPassword", "p2"); });
				IDBAccount stored = Stored("ACTUPD").GetDataLinks().Find("CS").GetDBAccounts().Find("custom");
				Assert.Equal(new[] { "u2", "p2" }, new[] { stored.User, stored.Password });
				Assert.Equal("ACT_SECOND", Assert.Single(stored.GetReferences().Cast<INTAccount>()).Name, true);
			}
			finally
			{
				group.Remove();
			}
		}

		// Databases: a DBMS login added to a data link whose dba account has no password: the script that creates the
		// login asks it through the prompt frmMain joins to DBAccount (its OK disabled while the two passwords differ)
		// and runs with what is typed there.
		[Fact]
		public void DatabaseNewDBUserPrompt()
		{
			System.Reflection.MethodInfo saved = DBAccount.frmNewDBUserExecute;
			DBAccount.frmNewDBUserExecute = typeof(fenvatec.frmMain).Assembly.GetType("fenvatec.ActionWindows.frmActionWindowDatabaseNewDBUser").GetMethod("Execute");
			Microsoft.Win32.RegistryKey server = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\DBServer");
			BLEItemDataLinksGroup group = BLEItemDataLinksGroups.GetInstance().Add("ACTPROMPT");
			bool? differing = null;
			ShellTests.Forms forms = new ShellTests.Forms(form =>
			{
				if (form is fenvatec.ActionWindows.frmActionWindowDatabaseNewDBUser && differing == null)
				{
					Set((frmActionWindow)form, "textBoxMandatoryPassword", (string)server.GetValue("Password"));
					Set((frmActionWindow)form, "textBoxMandatoryPasswordCheck", "other");
					differing = ((Control)Field(form, "linkLabelOK")).Enabled;
					Set((frmActionWindow)form, "textBoxMandatoryPasswordCheck", (string)server.GetValue("Password"));
					// clicked from the window's loop, not from the timer that answers the message boxes
					form.BeginInvoke(new Action(() => typeof(frmActionWindow).GetMethod("linkLabelOK_LinkClicked", Any).Invoke(form, new object[] { null, null })));
				}
			});
			try
			{
				Provider provider = new ProviderSQLServer2008Native();
				DatabaseProperties properties = provider.NewDatabaseProperties;
				properties.Datasource = "(local)";
				properties.InitialCatalog = "actions_test";
				properties.ServerVersion = "10";
				BLEItemDataLink link = group.DataLinks.Add(new ProductCS(), provider, properties);
				link.Add("dba", new DBAccount((string)server.GetValue("User"), "", enAuthorizationType.DBMS));
				Ok("DatabaseAddDBAccount", link, f =>
				{
					((RadioButton)Field(f, "radioButtonDBMSAuthentication")).Checked = true;
					((fenvatec.Controls.ComboBoxMandatory)Field(f, "comboBoxMandatoryName")).Text = "custom";
					Set(f, "textBoxMandatoryUser", "act_prompt");
					Set(f, "textBoxPassword", "p1");
				});
				Assert.False(differing);
				Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM mysql.user WHERE User = ?", "act_prompt")));
			}
			finally
			{
				forms.Stop();
				DBAccount.frmNewDBUserExecute = saved;
				group.Remove();
				Scalar("DROP USER IF EXISTS act_prompt");
			}
		}

		// Databases: an NT account moved to another workgroup through the add-user wizard, whose database access
		// step gives it the workgroup's Users account; a workgroup without a CS data link is refused.
		[Fact]
		public void DatabaseMoveNTAccount()
		{
			BLEItemDataLinksGroup from = BLEItemDataLinksGroups.GetInstance().Add("ACTFROM"), to = BLEItemDataLinksGroups.GetInstance().Add("ACTTO");
			try
			{
				BLEItemNTAccount nt = from.AddNTAccount("act_mover", false);
				Action<frmActionWindow> target = f =>
				{
					fenvatec.Controls.ComboBoxMandatory groups = (fenvatec.Controls.ComboBoxMandatory)Field(f, "comboBoxMandatoryDataLinksGroup");
					groups.SelectedIndex = groups.Items.IndexOf(groups.Items.Cast<IBLEItem>().Single(g => (string)g.Name == "ACTTO"));
				};
				Assert.Single(Ok("DatabaseMoveNTAccount", nt, target));
				Assert.Null(Stored("ACTTO").GetNTAccounts().Find("act_mover"));

				CSLink(to).Add("Users", new DBAccount("u1", "p1", enAuthorizationType.authDBMS));
				bool driven = false;
				ShellTests.Forms forms = new ShellTests.Forms(form =>
				{
					if (form is fenvatec.Wizards.WizardAddUser && !driven)
					{
						driven = true;
						form.BeginInvoke(new Action(() => { WizardsTests.Finish((fenvatec.Wizards.Wizard)form); form.Close(); }));
					}
				});
				try
				{
					Ok("DatabaseMoveNTAccount", nt, target);
				}
				finally
				{
					forms.Stop();
				}
				Assert.True(driven);
				Assert.Empty(forms.Shown);
				Assert.Null(Stored("ACTFROM").GetNTAccounts().Find("act_mover"));
				Assert.NotNull(Stored("ACTTO").GetNTAccounts().Find("act_mover"));
				IDBAccount users = Stored("ACTTO").GetDataLinks().Find("CS").GetDBAccounts().Find("Users");
				Assert.Equal("act_mover", Assert.Single(users.GetReferences().Cast<INTAccount>()).Name, true);
			}
			finally
			{
				from.Remove();
				to.Remove();
			}
		}

		// Databases: a data link's DSN, ODBC flag and extra parameters; its catalog changed through the data-link
		// dialog, which tries the connection first and keeps a database that is not the product's model out.
		[Fact]
		public void DatabaseUpdateDsnName()
		{
			BLEItemDataLinksGroup group = BLEItemDataLinksGroups.GetInstance().Add("ACTDSN");
			Scalar("CREATE DATABASE IF NOT EXISTS act_dsn");
			Scalar("CREATE TABLE act_dsn.XL_CONFIGURATION (APPLICATION VARCHAR(64), PROPERTIES VARCHAR(64))");
			ShellTests.Forms forms = new ShellTests.Forms(form =>
			{
				if (form.AcceptButton != null && !(form is frmActionWindow))
					form.BeginInvoke(new Action(() => form.AcceptButton.PerformClick()));
			});
			try
			{
				Provider provider = new ProviderSQLServer2012Native();
				DatabaseProperties properties = provider.NewDatabaseProperties;
				properties.Datasource = "(local)";
				properties.InitialCatalog = "act_db";
				properties.ServerVersion = "11";
				BLEItemDataLink link = group.DataLinks.Add(new ProductCS(), provider, properties);
				link.Add("dbo", new DBAccount("", "", enAuthorizationType.TRUST)).AddReference(group.AddNTAccount(GarteRia.LoggedUser.GetInstance().NTAccount, true));
				Action<frmActionWindow> dialog = f =>
				{
					((Control)Field(f, "m_txtCatalog")).Text = "act_dsn";
					typeof(frmActionWindowDatabaseUpdateDsnName).GetMethod("linkLabelModDataLink_LinkClicked", Any).Invoke(f, new object[] { null, null });
				};

				Ok("DatabaseUpdateDsnName", link, f =>
				{
					Set(f, "textBoxDSN", "ACTDSN");
					((CheckBox)Field(f, "checkBoxODBC")).Checked = true;
					Set(f, "textBoxExtraParam", "MultiSubnetFailover=Yes");
					dialog(f);
				});
				Assert.Equal("This database is not a CS database: the data link is not changed.", forms.Shown[0].Replace(new ProductCS().FriendlyName, "CS"));
				IDataLink stored = Stored("ACTDSN").GetDataLinks().Find("CS");
				Assert.Equal(new object[] { "ACTDSN", true, "MultiSubnetFailover=Yes", "act_db" }, new object[] { stored.DSN, stored.IsODBC, stored.ExtraParameters, stored.InitCatalog });

				Scalar("INSERT INTO act_dsn.XL_CONFIGURATION VALUES (?, ?)", "XRT_Modele", "04.02.00.00");
				Ok("DatabaseUpdateDsnName", link, dialog);
				Assert.Equal("act_dsn", Stored("ACTDSN").GetDataLinks().Find("CS").InitCatalog);
			}
			finally
			{
				forms.Stop();
				group.Remove();
				Scalar("DROP DATABASE act_dsn");
			}
		}
	}
}
