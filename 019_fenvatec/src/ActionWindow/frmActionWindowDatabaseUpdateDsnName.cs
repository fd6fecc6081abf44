/*
 * Lets the user view and edit one data link: its DSN name, the ODBC and availability-group flags,
 * extra parameters, and read-only ADO and ODBC connection strings with the password part masked.
 * OnSelectItem fills the controls from the chosen item and sets m_dataLinkSelected, which every
 * later step reads, so it must run first. The "modify data link" link builds a modal dialog in
 * code for provider version, server, catalog and DBO credentials. It rewrites the ADO connection
 * string from those values and tests it with a query; on success it leaves m_blnSaveResult,
 * m_ServerVersion and m_DatabaseVersion set. OnAction later reads those fields to swap the
 * provider and database factory.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.Database;
using ADODB ;
using UMAPILib;
using System.Text.RegularExpressions;
using remoteclient;
namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Action window bound to a single BLEItemDataLink; the base class supplies clientSpace and the
	/// OK/Apply/Cancel links and calls the OnSelectItem/OnAction overrides.
	/// </summary>
	public class frmActionWindowDatabaseUpdateDsnName : frmActionWindow
	{
		private LinkLabel linkLabelAddDataSource;
		private LinkLabel linkLabelModDataLink;
		private Panel panelDSNName;
		/// <summary>
		/// These five controls are created with the form, not in InitializeComponent, and are
		/// placed only on the dialog built in linkLabelModDataLink_LinkClicked; they outlive each
		/// dialog, so what the user typed is still there the next time it opens.
		/// </summary>
		private TextBox m_txtCatalog = new TextBox();
		private TextBox m_txtServer = new TextBox();
		private TextBox m_txtDboLogin = new TextBox();
		private TextBox m_txtDboPwd = new TextBox();
		private ComboBox m_listProvider = new ComboBox();
		private Label labelDSN;
		private Label labelADOConnectionString;
		private TextBox textADOConnectionString;
		private Label labelODBCConnectionString;
		private TextBox textODBCConnectionString;
		private CheckBox checkBoxAG;
		private CheckBox checkBoxODBC;
		private TextBox textBoxExtraParam;
		private Label labelExtraParam;

		/// <summary>
		/// The selected datasource.
		/// </summary>
		private BLEItemDataLink m_dataLinkSelected = null;

		private TextBox textBoxDSN;
		private Label labelLine;
		/// <summary>
		/// Set to true only when the dialog's test query returns at least one row; OnAction then
		/// applies the provider, factory and connection fields gathered by the dialog.
		/// </summary>
		private bool m_blnSaveResult = false;
		/// <summary>
		/// Version code picked in the dialog: 11 to 16 for the SQL Server entries (list index +
		/// 11), or 10, 11, 12, 18 or 19 for the Oracle entries.
		/// </summary>
		private int m_ServerVersion = 0;
		/// <summary>
		/// 0 after a SQL Server dialog and 1 after an Oracle dialog; OnAction uses it to choose
		/// which family of provider and factory to build.
		/// </summary>
		private int m_DatabaseVersion = 0;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null; 
	
		public frmActionWindowDatabaseUpdateDsnName()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Libération des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Each Dock and Location assignment comes after ApplyResources, so these hard-coded
		/// positions override whatever the resources set; the two connection-string labels get no
		/// text here and are filled in OnSelectItem.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowDatabaseUpdateDsnName));
			this.linkLabelAddDataSource = new System.Windows.Forms.LinkLabel();
			this.panelDSNName = new System.Windows.Forms.Panel();
			this.textBoxDSN = new System.Windows.Forms.TextBox();
			this.labelDSN = new System.Windows.Forms.Label();
			this.linkLabelModDataLink = new System.Windows.Forms.LinkLabel();
			this.labelADOConnectionString = new System.Windows.Forms.Label();
			this.textADOConnectionString = new System.Windows.Forms.TextBox();
			this.labelODBCConnectionString = new System.Windows.Forms.Label();
			this.textODBCConnectionString = new System.Windows.Forms.TextBox();
			this.checkBoxODBC = new System.Windows.Forms.CheckBox();
			this.checkBoxAG = new System.Windows.Forms.CheckBox();
			this.labelExtraParam = new System.Windows.Forms.Label();
			this.textBoxExtraParam = new System.Windows.Forms.TextBox();
			this.labelLine = new System.Windows.Forms.Label();
			this.clientSpace.SuspendLayout();
			this.panelDSNName.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeftMargin
			// 
			resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
			// 
			// linkLabelCancel
			// 
			resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
			// 
			// linkLabelApply
			// 
			resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
			// 
			// linkLabelOK
			// 
			resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
			// 
			// clientSpace
			// 
			
			this.clientSpace.Controls.Add(this.labelLine);
			this.clientSpace.Controls.Add(this.textODBCConnectionString);
			this.clientSpace.Controls.Add(this.labelODBCConnectionString);
			this.clientSpace.Controls.Add(this.textADOConnectionString);
			this.clientSpace.Controls.Add(this.labelADOConnectionString);
			this.clientSpace.Controls.Add(this.textBoxExtraParam);
			this.clientSpace.Controls.Add(this.labelExtraParam);
			this.clientSpace.Controls.Add(this.linkLabelModDataLink);
			this.clientSpace.Controls.Add(this.checkBoxAG);
			this.clientSpace.Controls.Add(this.checkBoxODBC);
			this.clientSpace.Controls.Add(this.linkLabelAddDataSource);
			this.clientSpace.Controls.Add(this.panelDSNName);
			
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// 
			// linkLabelAddDataSource
			// 
			resources.ApplyResources(this.linkLabelAddDataSource, "linkLabelAddDataSource");
			this.linkLabelAddDataSource.LinkColor = System.Drawing.Color.Black;
			this.linkLabelAddDataSource.Name = "linkLabelAddDataSource";
			this.linkLabelAddDataSource.TabStop = false;
			this.linkLabelAddDataSource.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkLabelAddDataSource.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAddDataSource_LinkClicked);
			this.linkLabelAddDataSource.Dock = DockStyle.None;
			this.linkLabelAddDataSource.Location = new System.Drawing.Point(0, 30);
			this.linkLabelAddDataSource.TabIndex = 3;
			// 
			// panelDSNName
			// 
			this.panelDSNName.Controls.Add(this.textBoxDSN);
			this.panelDSNName.Controls.Add(this.labelDSN);
			resources.ApplyResources(this.panelDSNName, "panelDSNName");
			this.panelDSNName.Name = "panelDSNName";
			// 
			// textBoxDSN
			// 
			resources.ApplyResources(this.textBoxDSN, "textBoxDSN");
			this.textBoxDSN.Name = "textBoxDSN";
			this.textBoxDSN.TabIndex = 2;
			// 
			// labelDSN
			// 
			resources.ApplyResources(this.labelDSN, "labelDSN");
			this.labelDSN.Name = "labelDSN";
			this.labelDSN.TabIndex = 1;
			// 
			// checkBoxODBC
			// 
			resources.ApplyResources(this.checkBoxODBC, "checkBoxODBC");
			this.checkBoxODBC.Name = "checkBoxODBC";
			this.checkBoxODBC.UseVisualStyleBackColor = true;
			this.checkBoxODBC.Dock = DockStyle.None;
			this.checkBoxODBC.Location = new System.Drawing.Point(4, 140);
			this.checkBoxODBC.TabIndex = 6;
			// 
			// checkBoxAG
			// 
			resources.ApplyResources(this.checkBoxAG, "checkBoxAG");
			this.checkBoxAG.Name = "checkBoxAG";
			this.checkBoxAG.UseVisualStyleBackColor = true;
			this.checkBoxAG.CheckedChanged += new System.EventHandler(this.checkBoxAG_CheckedChanged);
			this.checkBoxAG.Dock = DockStyle.None;
			this.checkBoxAG.Location = new System.Drawing.Point(130, 140);
			this.checkBoxAG.TabIndex = 7;
			// 
			// linkLabelModDataLink
			// 
			resources.ApplyResources(this.linkLabelModDataLink, "linkLabelModDataLink");
			this.linkLabelModDataLink.LinkColor = System.Drawing.Color.Black;
			this.linkLabelModDataLink.Name = "linkLabelModDataLink";
			this.linkLabelModDataLink.TabStop = false;
			this.linkLabelModDataLink.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkLabelModDataLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelModDataLink_LinkClicked);
			this.linkLabelModDataLink.Dock = DockStyle.None;
			this.linkLabelModDataLink.Location = new System.Drawing.Point(0, 140);
			this.linkLabelModDataLink.TabIndex = 8;
			// 
			// labelExtraParam
			// 
			resources.ApplyResources(this.labelExtraParam, "labelExtraParam");
			this.labelExtraParam.Name = "labelExtraParam";
			this.labelExtraParam.Dock = DockStyle.None;
			this.labelExtraParam.Location = new System.Drawing.Point(0, 170);
			this.labelExtraParam.TabIndex = 9;
			// 
			// textBoxExtraParam
			// 
			resources.ApplyResources(this.textBoxExtraParam, "textBoxExtraParam");
			this.textBoxExtraParam.Name = "textBoxExtraParam";
			this.textBoxExtraParam.Dock = DockStyle.None;
			this.textBoxExtraParam.Location = new System.Drawing.Point(150, 170);
			this.textBoxExtraParam.TabIndex = 10;

			// 
			// labelADOConnectionString
			// 
			this.labelADOConnectionString.Name = "labelADOConnectionString";
			this.labelADOConnectionString.AutoSize = true;
			this.labelADOConnectionString.Location = new System.Drawing.Point(0, 202);
			this.labelADOConnectionString.TabIndex = 11;

			// 
			// textADOConnectionString
			// 
			this.textADOConnectionString.Name = "textADOConnectionString";
			this.textADOConnectionString.AutoSize = false;
			this.textADOConnectionString.Size = new System.Drawing.Size(308, 60);
			this.textADOConnectionString.Location = new System.Drawing.Point(150, 200);
			this.textADOConnectionString.ReadOnly = true;
			this.textADOConnectionString.Multiline = true;
			this.textADOConnectionString.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textADOConnectionString.TabIndex = 12;

			// 
			// labelODBCConnectionString
			// 
			this.labelODBCConnectionString.Name = "labelODBCConnectionString";
			this.labelODBCConnectionString.AutoSize = true;
			this.labelODBCConnectionString.Location = new System.Drawing.Point(0, 60);
			this.labelODBCConnectionString.TabIndex = 4;

			// 
			// textODBCConnectionString
			// 
			this.textODBCConnectionString.Name = "textODBCConnectionString";
			this.textODBCConnectionString.AutoSize = false;
			this.textODBCConnectionString.Size = new System.Drawing.Size(308, 38);
			this.textODBCConnectionString.Location = new System.Drawing.Point(150, 60);
			this.textODBCConnectionString.ReadOnly = true;
			this.textODBCConnectionString.Multiline = true;
			this.textODBCConnectionString.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textODBCConnectionString.TabIndex = 5;

			// 
			// labelLine
			// 
			this.labelLine.AutoSize = false;
			this.labelLine.Size = new System.Drawing.Size(450, 2);
			this.labelLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelLine.Location = new System.Drawing.Point(0, 120);

			// 
			// frmActionWindowDatabaseUpdateDsnName
			// 
			this.ClientSize = new System.Drawing.Size(737, 350);
			this.Name = "frmActionWindowDatabaseUpdateDsnName";
			this.Text = resources.GetString("$this.Text");
			this.clientSpace.ResumeLayout(false);
			this.clientSpace.PerformLayout();
			this.panelDSNName.ResumeLayout(false);
			this.panelDSNName.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Masks everything from the first case-insensitive "password=" or "pwd=" to the end of the
		/// line, so keys after the password are hidden as well. Example: 'User
		/// ID=a;Password="b";Data Source=s' becomes 'User ID=a;Password=****'. On any exception,
		/// including a null argument rejected by Regex.Match, the input is returned unchanged.
		/// </summary>
		private string m_BlindPassword(string p_strValue)
		{
			string strTmp = p_strValue;
			try
			{
				Regex r = new Regex("password=.*|pwd=.*", RegexOptions.IgnoreCase);
				Match m = r.Match(p_strValue);
				if (m.Success)
				{
					// The mask label follows the matched text: if "password" appears anywhere in
					// the match (even after an earlier PWD=), the result uses "Password=****",
					// otherwise "PWD=****".
					if (m.Value.IndexOf("password", StringComparison.InvariantCultureIgnoreCase) >= 0)
					{
						strTmp = p_strValue.Replace(m.Value, "Password=****");
					}
					else
					{
						strTmp = p_strValue.Replace(m.Value, "PWD=****");
					}
				}
			}
			catch
			{

			}
			return strTmp;
		}

		/// <summary>
		/// The cast requires the item to be a BLEItemDataLink. The stored reference is what the
		/// dialog and OnAction read later.
		/// </summary>
		protected override void OnSelectItem(IBLEItem item)
		{
			m_dataLinkSelected = (BLEItemDataLink) item;
			DatabasePropertiesMSSQL prop = (m_dataLinkSelected.databaseProperties as DatabasePropertiesMSSQL);
            textBoxDSN.Text = m_dataLinkSelected.DsnName;
            // The ODBC and availability-group options apply only to SQL Server properties used
            // with the 2012 native provider; for any other link this method hides both check
            // boxes.
            if (prop != null && m_dataLinkSelected.Provider is ProviderSQLServer2012Native)
            {
                checkBoxODBC.Checked = prop.IsODBCConnection;
                checkBoxAG.Checked = prop.IsAvailabilityGroup;
            }
            else
            {
                checkBoxODBC.Visible = false;
                checkBoxAG.Visible = false;
            }
            textBoxExtraParam.Text = m_dataLinkSelected.databaseProperties.ExtraParameters;

            // The connection strings are shown through m_BlindPassword so the stored password
            // never appears in these text boxes.
            labelADOConnectionString.Text = "ADOConnectionString : ";
            textADOConnectionString.Text = m_BlindPassword(m_dataLinkSelected.ConnectionString);

            labelODBCConnectionString.Text = "ODBCConnectionString : ";
            textODBCConnectionString.Text = m_BlindPassword(m_dataLinkSelected.ODBCConnectionString);
        }

		/// <summary>
		/// First writes back the fields on the main form: the two SQL Server flags under the same
		/// condition OnSelectItem used, the extra parameters, and then the DSN name with the
		/// current properties.
		/// </summary>
		protected override bool OnAction(IBLEItem item)
		{
			BLEItemDataLink dataLink = (BLEItemDataLink) item;   
			if (dataLink.databaseProperties is DatabasePropertiesMSSQL && dataLink.Provider is ProviderSQLServer2012Native)
            {
                ((DatabasePropertiesMSSQL)dataLink.databaseProperties).IsODBCConnection = checkBoxODBC.Checked;
                ((DatabasePropertiesMSSQL)dataLink.databaseProperties).IsAvailabilityGroup = checkBoxAG.Checked;
            }
            dataLink.databaseProperties.ExtraParameters = textBoxExtraParam.Text;         
			
			dataLink.UpdateDatalinkProperties(textBoxDSN.Text,dataLink.databaseProperties);
			
			// Only runs after a successful dialog test. An Oracle link always gets a new
			// ProviderOracle, but its factory changes only for versions 10, 11, 12, 18 or 19. A
			// SQL Server link keeps its provider and factory unless the version is 11 to 16.
			if(m_blnSaveResult)
			{
				if (m_DatabaseVersion == 1)
				{
					m_dataLinkSelected.Provider = new ProviderOracle();
					if (m_ServerVersion == 10)
					{
						m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryOracle10(m_dataLinkSelected.Product);
					}
					else if(m_ServerVersion == 11)
					{
						m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryOracle11(m_dataLinkSelected.Product);
					}
                    else if (m_ServerVersion == 12)
                    {
                        m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryOracle12(m_dataLinkSelected.Product);
                    }
                    else if (m_ServerVersion == 18)
                    {
                        m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryOracle18(m_dataLinkSelected.Product);
                    }
                    else if (m_ServerVersion == 19)
                    {
                        m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryOracle19(m_dataLinkSelected.Product);
                    }
                }
				else
				{
					if (m_ServerVersion == 11)
					{
						m_dataLinkSelected.Provider = new ProviderSQLServer2012Native();
						m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryMSSQL2012 (m_dataLinkSelected.Product, m_dataLinkSelected.Provider);
					}
					else if(m_ServerVersion == 12)
					{
						m_dataLinkSelected.Provider = new ProviderSQLServer2014Native();
						m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryMSSQL2014(m_dataLinkSelected.Product,m_dataLinkSelected.Provider);
					}
                    else if (m_ServerVersion == 13)
                    {
                        m_dataLinkSelected.Provider = new ProviderSQLServer2016Native();
                        m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryMSSQL2016(m_dataLinkSelected.Product,m_dataLinkSelected.Provider);
                    }
                    else if (m_ServerVersion == 14)
                    {
                        m_dataLinkSelected.Provider = new ProviderSQLServer2017Native();
                        m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryMSSQL2017(m_dataLinkSelected.Product,m_dataLinkSelected.Provider);
                    }
					else if (m_ServerVersion == 15)
					{
						m_dataLinkSelected.Provider = new ProviderSQLServer2019Native();
						m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryMSSQL2019(m_dataLinkSelected.Product, m_dataLinkSelected.Provider);
					}
					else if (m_ServerVersion == 16)
					{
						m_dataLinkSelected.Provider = new ProviderSQLServer2022Native();
						m_dataLinkSelected.DatabaseFactory = new DatabaseFactoryMSSQL2022(m_dataLinkSelected.Product, m_dataLinkSelected.Provider);
					}
				}
				// ServerVersion is stored as text, so the dialog's int.Parse can read it back.
				// Server, catalog and DBO values come from the dialog text boxes, which still hold
				// what was entered.
				m_dataLinkSelected.databaseProperties.ServerVersion = m_ServerVersion.ToString();
				m_dataLinkSelected.databaseProperties.Datasource = m_txtServer.Text;
				m_dataLinkSelected.databaseProperties.InitialCatalog = m_txtCatalog.Text;
				m_dataLinkSelected.databaseProperties.DBO.Name = m_txtDboLogin.Text;
				m_dataLinkSelected.databaseProperties.DBO.Password = m_txtDboPwd.Text;
				// Second update pushes properties, provider and factory together, after the DSN
				// update above.
				dataLink.UpdateDatalinkProperties(m_dataLinkSelected.databaseProperties,m_dataLinkSelected.Provider,m_dataLinkSelected.DatabaseFactory);
			}
			// The result does not depend on whether the dialog test succeeded.
			return true;     
		}
                
		/// <summary>
		/// Opens the Windows ODBC Data Source Administrator through the shell. If it cannot be
		/// started, the Win32Exception message is shown with the program name as caption; the
		/// started process is not tracked.
		/// </summary>
		private void linkLabelAddDataSource_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string appFilename = "odbcad32.exe";
			System.Diagnostics.ProcessStartInfo ps = new System.Diagnostics.ProcessStartInfo();
			ps.FileName = appFilename;
			ps.UseShellExecute = true;
			try
			{
				System.Diagnostics.Process p = System.Diagnostics.Process.Start(ps);
			}
			catch(System.ComponentModel.Win32Exception w)
			{
				MessageBox.Show(w.Message,appFilename,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Builds a new modal dialog on every click, reusing the persistent m_listProvider and
		/// m_txt* controls. A link without SQL Server properties (oMSSQL null) takes the Oracle
		/// path throughout. Requires m_dataLinkSelected to be set.
		/// </summary>
		private void linkLabelModDataLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(frmActionWindowDatabaseUpdateDsnName));
			DatabasePropertiesMSSQL oMSSQL = (m_dataLinkSelected.databaseProperties) as DatabasePropertiesMSSQL;

			int iForm_Width = 300;
			int ifForm_Height = 350;

			// Bouton OK
			Form dialog = new Form();
			Button btnOK = new Button();
			btnOK.Text = resources.GetString("ModDataLink.Ok");
			btnOK.AutoSize = true;
			// With a width of 300 and height of 350, Cancel starts at x = 150 and OK ends 20
			// pixels left of it, both at y = 300.
			btnOK.Location = new Point(iForm_Width / 2 - btnOK.Width - 20, ifForm_Height - 50);
			btnOK.DialogResult = DialogResult.OK;

			// Bouton Cancel
			Button btnCancel = new Button();
			btnCancel.Text = resources.GetString("ModDataLink.Cancel");
			btnCancel.AutoSize = true;
			btnCancel.Location = new Point(iForm_Width / 2, ifForm_Height - 50);
			btnCancel.DialogResult = DialogResult.Cancel;

			Label labelProvider = new Label();
			labelProvider.Size = new Size(iForm_Width - 45, 15);
			labelProvider.Text = "Provider";
			labelProvider.Location = new Point(12, 34);

			if (oMSSQL != null)
			{
				// The list is filled only once per form. The factories are built with null
				// arguments only to read a provider name (the item Value, written into
				// "Provider=") and a friendly name (the text shown).
				if (m_listProvider.Items.Count == 0)
				{
                    DatabaseFactoryMSSQL2012 databaseFactoryMSSQL2012 = new DatabaseFactoryMSSQL2012(null, null);
					DatabaseFactoryMSSQL2014 databaseFactoryMSSQL2014 = new DatabaseFactoryMSSQL2014(null, null);
                    DatabaseFactoryMSSQL2016 databaseFactoryMSSQL2016 = new DatabaseFactoryMSSQL2016(null,null);
                    DatabaseFactoryMSSQL2017 databaseFactoryMSSQL2017 = new DatabaseFactoryMSSQL2017(null, null);
					DatabaseFactoryMSSQL2019 databaseFactoryMSSQL2019 = new DatabaseFactoryMSSQL2019(null, null);
					DatabaseFactoryMSSQL2022 databaseFactoryMSSQL2022 = new DatabaseFactoryMSSQL2022(null, null);

					m_listProvider.Items.Add(new ComboboxItem(databaseFactoryMSSQL2012.Provider.Name, databaseFactoryMSSQL2012.FriendlyName));
					m_listProvider.Items.Add(new ComboboxItem(databaseFactoryMSSQL2014.Provider.Name, databaseFactoryMSSQL2014.FriendlyName));
					m_listProvider.Items.Add(new ComboboxItem(databaseFactoryMSSQL2016.Provider.Name, databaseFactoryMSSQL2016.FriendlyName));
					m_listProvider.Items.Add(new ComboboxItem(databaseFactoryMSSQL2017.Provider.Name, databaseFactoryMSSQL2017.FriendlyName));
					m_listProvider.Items.Add(new ComboboxItem(databaseFactoryMSSQL2019.Provider.Name, databaseFactoryMSSQL2019.FriendlyName));
					m_listProvider.Items.Add(new ComboboxItem(databaseFactoryMSSQL2022.Provider.Name, databaseFactoryMSSQL2022.FriendlyName));
				}

				// Index = stored version − 11, matching the order of the six Add calls: "13"
				// selects index 2, the third entry. The stored value must parse as an integer from
				// 11 to 16, or int.Parse or SelectedIndex throws.
				if (m_listProvider.SelectedIndex == -1)
				{
					m_listProvider.SelectedIndex = int.Parse(m_dataLinkSelected.databaseProperties.ServerVersion) - 11;
				}
			}
			else
			{
				if (m_listProvider.Items.Count == 0)
				{
					DatabaseFactoryOracle10 databaseFactoryOracle10 = new DatabaseFactoryOracle10(null);
					DatabaseFactoryOracle11 databaseFactoryOracle11 = new DatabaseFactoryOracle11(null);
                    DatabaseFactoryOracle12 databaseFactoryOracle12 = new DatabaseFactoryOracle12(null);
                    DatabaseFactoryOracle18 databaseFactoryOracle18 = new DatabaseFactoryOracle18(null);
                    DatabaseFactoryOracle19 databaseFactoryOracle19 = new DatabaseFactoryOracle19(null);

					m_listProvider.Items.Add(new ComboboxItem(databaseFactoryOracle10.Provider.Name, databaseFactoryOracle10.FriendlyName));
					m_listProvider.Items.Add(new ComboboxItem(databaseFactoryOracle11.Provider.Name, databaseFactoryOracle11.FriendlyName));
                    m_listProvider.Items.Add(new ComboboxItem(databaseFactoryOracle12.Provider.Name, databaseFactoryOracle12.FriendlyName));
                    m_listProvider.Items.Add(new ComboboxItem(databaseFactoryOracle18.Provider.Name, databaseFactoryOracle18.FriendlyName));
                    m_listProvider.Items.Add(new ComboboxItem(databaseFactoryOracle19.Provider.Name, databaseFactoryOracle19.FriendlyName));
                }

				if (m_listProvider.SelectedIndex == -1)
				{
					// Maps Oracle versions 10, 11, 12, 18, 19 to indexes 0 to 4 in Add order; any
					// other value leaves nothing selected.
					if (int.Parse(m_dataLinkSelected.databaseProperties.ServerVersion) == 10)
					{
						m_listProvider.SelectedIndex = 0;
					}
                    else if (int.Parse(m_dataLinkSelected.databaseProperties.ServerVersion) == 11)
                    {
                        m_listProvider.SelectedIndex = 1;
                    }
                    else if (int.Parse(m_dataLinkSelected.databaseProperties.ServerVersion) == 12)
                    {
                        m_listProvider.SelectedIndex = 2;
                    }
                    else if (int.Parse(m_dataLinkSelected.databaseProperties.ServerVersion) == 18)
                    {
                        m_listProvider.SelectedIndex = 3;
                    }
                    else if (int.Parse(m_dataLinkSelected.databaseProperties.ServerVersion) == 19)
                    {
                        m_listProvider.SelectedIndex = 4;
                    }
                }
			}

			m_listProvider.Size = new Size(iForm_Width - 45, 20);
			m_listProvider.Location = new Point(15, 50);

			Label labelServer = new Label();
			labelServer.Size = new Size(iForm_Width - 45, 15);
			labelServer.Text = resources.GetString("ManageUsersManually.Server");
			labelServer.Location = new Point(12, 74);

			m_txtServer.Size = new Size(iForm_Width - 45, 20);
			m_txtServer.Location = new Point(15, 90);


			// Text boxes keep earlier dialog input and only fall back to the stored properties
			// when blank or whitespace.
			m_txtServer.Text = String.IsNullOrWhiteSpace(m_txtServer.Text) ? m_dataLinkSelected.databaseProperties.Datasource : m_txtServer.Text;

			Label labelCatalog = new Label();
			labelCatalog.Size = new Size(iForm_Width - 45, 15);
			labelCatalog.Text = resources.GetString("ManageUsersManually.Catalog");
			labelCatalog.Location = new Point(12, 115);

			m_txtCatalog.Size = new Size(iForm_Width - 45, 20);
			m_txtCatalog.Location = new Point(15, 131);
			m_txtCatalog.Text = String.IsNullOrWhiteSpace(m_txtCatalog.Text) ? m_dataLinkSelected.databaseProperties.InitialCatalog : m_txtCatalog.Text;

			// For Oracle the catalog is not edited here because, on OK, it is overwritten with the
			// login name.
			m_txtCatalog.ReadOnly = oMSSQL == null;

			GroupBox gBox = new GroupBox();
			gBox.Text = resources.GetString("ManageUsersManually.Database");
			gBox.AutoSize = true;
			gBox.Location = new Point(8, 12);
			gBox.Size = new System.Drawing.Size(iForm_Width - 30, 158);


			CheckBox checkBoxDBOTrustedConnection = new CheckBox();
			checkBoxDBOTrustedConnection.Text = resources.GetString("ManageUsersManually.TrustedConnection");
			checkBoxDBOTrustedConnection.Size = new Size(iForm_Width - 45, 15);
			checkBoxDBOTrustedConnection.Location = new Point(15, 194);
			// Starts checked when the stored DBO authorization is TRUST; the box is only added to
			// the dialog for SQL Server.
			checkBoxDBOTrustedConnection.Checked = m_dataLinkSelected.databaseProperties.DBO.AuthorizationType == enAuthorizationType.TRUST;

			// A trusted connection needs no login or password, so both boxes are disabled while it
			// is checked.
			checkBoxDBOTrustedConnection.CheckedChanged += (s, ev) =>
			{
				if (checkBoxDBOTrustedConnection.Checked)
				{
					m_txtDboLogin.Enabled = false;
					m_txtDboPwd.Enabled = false;
				}
				else
				{
					m_txtDboLogin.Enabled = true;
					m_txtDboPwd.Enabled = true;
				}
			};


			Label labelDboLogin = new Label();
			labelDboLogin.Size = new Size(iForm_Width - 45, 15);
			labelDboLogin.Text = resources.GetString("ManageUsersManually.Login");
			// Without the trusted-connection row (Oracle), the login and password rows move up by
			// 20 pixels.
			labelDboLogin.Location = new Point(12, oMSSQL == null ? 194 : 214);

			m_txtDboLogin.Size = new Size(iForm_Width - 45, 20);
			m_txtDboLogin.Location = new Point(15, oMSSQL == null ? 211 : 231);
			// In trusted mode, the login and password boxes are cleared each time the dialog
			// opens.
			if (m_dataLinkSelected.databaseProperties.DBO.AuthorizationType == enAuthorizationType.TRUST)
			{
				m_txtDboLogin.Text = "";
			}
			else
				m_txtDboLogin.Text = String.IsNullOrWhiteSpace(m_txtDboLogin.Text) ? m_dataLinkSelected.databaseProperties.DBO.Name : m_txtDboLogin.Text;

			m_txtDboLogin.Enabled = m_dataLinkSelected.databaseProperties.DBO.AuthorizationType == enAuthorizationType.TRUST ? false : true;

			Label labelDboPwd = new Label();
			labelDboPwd.Size = new Size(iForm_Width - 45, 15);
			labelDboPwd.Text = resources.GetString("ManageUsersManually.Password");
			labelDboPwd.Location = new Point(12, oMSSQL == null ? 231 : 251);

			m_txtDboPwd.Size = new Size(iForm_Width - 45, 20);
			m_txtDboPwd.Location = new Point(15, oMSSQL == null ? 246 : 266);
			if (m_dataLinkSelected.databaseProperties.DBO.AuthorizationType == enAuthorizationType.TRUST)
			{
				m_txtDboPwd.Text = "";
			}
			else
				m_txtDboPwd.Text = String.IsNullOrWhiteSpace(m_txtDboPwd.Text) ? m_dataLinkSelected.databaseProperties.DBO.Password : m_txtDboPwd.Text;

			m_txtDboPwd.PasswordChar = '*';
			m_txtDboPwd.Enabled = m_dataLinkSelected.databaseProperties.DBO.AuthorizationType == enAuthorizationType.TRUST ? false : true;



			GroupBox gBoxDBO = new GroupBox();
			gBoxDBO.Text = "DBO";
			gBoxDBO.AutoSize = true;
			gBoxDBO.Location = new Point(8, 175);
			gBoxDBO.Size = new System.Drawing.Size(iForm_Width - 30, 115);


			dialog.Text = resources.GetString("ManageUsersManually.Title");
			dialog.Size = new Size(iForm_Width, ifForm_Height);
			dialog.AutoSize = true;
			// GrowOnly lets the dialog widen or lengthen to fit its controls but never shrink
			// below 300 × 350.
			dialog.AutoSizeMode = AutoSizeMode.GrowOnly;
			dialog.HelpButton = false;
			dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
			dialog.MaximizeBox = false;
			dialog.MinimizeBox = false;

			dialog.AcceptButton = btnOK;
			dialog.CancelButton = btnCancel;
			dialog.StartPosition = FormStartPosition.CenterScreen;



			dialog.Controls.Add(labelProvider);
			dialog.Controls.Add(m_listProvider);

			dialog.Controls.Add(labelServer);
			dialog.Controls.Add(m_txtServer);

			dialog.Controls.Add(labelCatalog);
			dialog.Controls.Add(m_txtCatalog);

			// The group boxes are added after the fields they surround, which places them behind
			// those fields in z-order; the fields stay direct children of the dialog.
			dialog.Controls.Add(gBox);

			if (oMSSQL != null)
				dialog.Controls.Add(checkBoxDBOTrustedConnection);

			dialog.Controls.Add(labelDboLogin);
			dialog.Controls.Add(m_txtDboLogin);

			dialog.Controls.Add(labelDboPwd);
			dialog.Controls.Add(m_txtDboPwd);

			dialog.Controls.Add(gBoxDBO);

			dialog.Controls.Add(btnOK);
			dialog.Controls.Add(btnCancel);

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// Editing starts from the stored connection string. Each pattern needs a trailing
				// ";", so a key that is missing or last without a semicolon is left as is.
				string strADOConnectionString = m_dataLinkSelected.ConnectionString; ;

				if (oMSSQL != null)
				{
					strADOConnectionString = Regex.Replace(strADOConnectionString, @"Provider=[^;]*;", "Provider=" + ((ComboboxItem)m_listProvider.SelectedItem).Value + ";");
					strADOConnectionString = Regex.Replace(strADOConnectionString, @"Data Source=[^;]*;", "Data Source=" + m_txtServer.Text + ";");
					strADOConnectionString = Regex.Replace(strADOConnectionString, @"Initial Catalog=[^;]*;", "Initial Catalog=" + m_txtCatalog.Text + ";");

					if (checkBoxDBOTrustedConnection.Checked)
					{
						strADOConnectionString = Regex.Replace(strADOConnectionString, @"User ID=[^;]*;", "");
						// The password pattern expects a double-quoted value, and the greedy .*
						// runs to the last double quote in the string.
						strADOConnectionString = Regex.Replace(strADOConnectionString, @"Password="".*""", "");
						// The text is appended with no ";" before or after it.
						if (!strADOConnectionString.Contains("Integrated Security=SSPI"))
							strADOConnectionString += "Integrated Security=SSPI";
					}
					else
					{
						if (strADOConnectionString.Contains("User ID="))
							strADOConnectionString = Regex.Replace(strADOConnectionString, @"User ID=[^;]*;", "User ID=" + m_txtDboLogin.Text.Replace("$", "$$") + ";");
						else
							strADOConnectionString = strADOConnectionString + "User ID=" + m_txtDboLogin.Text + ";";

						if (strADOConnectionString.Contains("Password="))
							strADOConnectionString = Regex.Replace(strADOConnectionString, @"Password="".*""", "Password=\"" + m_txtDboPwd.Text.Replace("$", "$$") + "\"");
						else
							strADOConnectionString = strADOConnectionString + "Password=\"" + m_txtDboPwd.Text + "\"";

						// Removing the integrated-security text leaves its surrounding separators
						// in place.
						strADOConnectionString = strADOConnectionString.Replace("Integrated Security=SSPI", "");
					}

					// Inverse of the mapping used when the list was first selected: index 2 gives
					// version 13.
					m_ServerVersion = m_listProvider.SelectedIndex + 11;
					m_DatabaseVersion = 0;
				}
				else
				{
					strADOConnectionString = Regex.Replace(strADOConnectionString, @"Provider=[^;]*;", "Provider=" + ((ComboboxItem)m_listProvider.SelectedItem).Value + ";");
					strADOConnectionString = Regex.Replace(strADOConnectionString, @"Data Source=[^;]*;", "Data Source=" + m_txtServer.Text + ";");
					strADOConnectionString = Regex.Replace(strADOConnectionString, @"User ID=[^;]*;", "User ID=" + m_txtDboLogin.Text.Replace("$", "$$") + ";");
					strADOConnectionString = Regex.Replace(strADOConnectionString, @"Password="".*""", "Password=\"" + m_txtDboPwd.Text.Replace("$", "$$") + "\"");

					// For Oracle the catalog is set to the login name, which OnAction saves as
					// InitialCatalog.
					m_txtCatalog.Text = m_txtDboLogin.Text;

					if (m_listProvider.SelectedIndex == 0)
					{
						m_ServerVersion = 10;
					}
					else if (m_listProvider.SelectedIndex == 1)
					{
						m_ServerVersion = 11;
					}
                    else if (m_listProvider.SelectedIndex == 2)
                    {
                        m_ServerVersion = 12;
                    }
                    else if (m_listProvider.SelectedIndex == 3)
                    {
                        m_ServerVersion = 18;
                    }
                    else if (m_listProvider.SelectedIndex == 4)
                    {
                        m_ServerVersion = 19;
                    }

                    // Marks the Oracle path so OnAction builds ProviderOracle and an Oracle
                    // factory.
                    m_DatabaseVersion = 1;
				}
				// Test connexion
				m_blnSaveResult = false;
				ADODB.Connection oADODBConnection= new ADODB.Connection();
				ADODB.Command oADODBCommand= new ADODB.Command();
				object oRecordsAffected = System.Type.Missing;
				try
				{
					oADODBConnection.Open(strADOConnectionString,"","",-1);
					oADODBCommand.ActiveConnection= oADODBConnection;
					// The connection is considered valid only if the configuration table has a row
					// whose application column equals the product's ModelPrefix followed by
					// "_Modele"; the value is embedded in the SQL text as an N'' literal.
					string strSQL = "SELECT "+Schema.TBL_XL_CONFIGURATION.COL_PROPERTIES;
					strSQL += " FROM "+Schema.TBL_XL_CONFIGURATION.Name;
					strSQL += " WHERE "+Schema.TBL_XL_CONFIGURATION.COL_APPLICATION+"=N'"+m_dataLinkSelected.Product.ModelPrefix+"_Modele'";
					oADODBCommand.CommandText=strSQL;
					object oParameters = System.Type.Missing;
					ADODB.Recordset oRecordset = oADODBCommand.Execute(out oRecordsAffected,
						ref oParameters,-1);
					// EOF means the connection opened but the model row is missing, so a message
					// naming the product is shown and nothing is marked for saving.
					if (oRecordset.EOF == true)
						MessageBox.Show(String.Format(resources.GetString("ManageUsersManually.Mess1"), m_dataLinkSelected.Product.FriendlyName));
					else
					{
						// On success only the ADO text box is refreshed (masked), and for SQL
						// Server the authorization type follows the trusted check box.
						textADOConnectionString.Text = m_BlindPassword(strADOConnectionString);
						if (oMSSQL != null)
							m_dataLinkSelected.databaseProperties.DBO.AuthorizationType = checkBoxDBOTrustedConnection.Checked ? enAuthorizationType.TRUST : enAuthorizationType.SECURED;
						m_blnSaveResult=true;
					}
					// These closes run only when no exception was thrown; the catch blocks close
					// the connection themselves if it is still open.
					oRecordset.Close();
					oADODBConnection.Close();
				}
				catch (System.Runtime.InteropServices.COMException ex)
				{
					MessageBox.Show(ex.Message);
					if (oADODBConnection != null)
						if (oADODBConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
							oADODBConnection.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
					if (oADODBConnection != null)
						if (oADODBConnection.State == (int) ADODB.ObjectStateEnum.adStateOpen)
							oADODBConnection.Close();
				}
			}

		}

		/// <summary>
		/// An availability group forces the ODBC option on and locks it; unchecking the group
		/// unlocks the option but leaves it checked.
		/// </summary>
		private void checkBoxAG_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxAG.Checked == true)
			{
				checkBoxODBC.Checked = true;
				checkBoxODBC.Enabled = false;
			}
			else
			{
				checkBoxODBC.Enabled = true;
			}
		}

		/// <summary>
		/// ComboBox entry pairing a provider name (Value) with a display name (Text); ToString
		/// returns Text, which is what the ComboBox shows. The constructor takes the value first,
		/// then the text.
		/// </summary>
		private class ComboboxItem
		{
			public ComboboxItem(string p_oValue, string p_oText)
			{
				this.Text = p_oText;
				this.Value = p_oValue;

			}

			public string Text { get; set; }
			public string Value { get; set; }

			public override string ToString()
			{
				return Text;
			}
		}           
	}
}
