/*
 * Visualizes a file through a work item. OnAction builds a parameter string with GetParameters,
 * passes it to ExecuteVisualization and shows the returned trace. The Ebics subclass adds a
 * partner combo. The combo is refilled from the product's database each time an item is selected,
 * and the chosen text is appended to the base parameters. Subclasses can change the option letter
 * through VisuOption, or extend GetParameters, without touching OnAction.
 */
namespace fenvatec.ActionWindow
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using MibeVio.Types;
	using MibeVio.FMTAPI;

	public class frmActionWindowFMTAPIExecuteWorkVisualization : frmActionWindowFMTAPIExecuteWork
	{
		protected System.ComponentModel.IContainer m;

		public frmActionWindowFMTAPIExecuteWorkVisualization()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && m != null)
			{
				m.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkVisualization));
			this.panelTrace.SuspendLayout();
			this.panelFileIn.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxTrace
			// 
			this.textBoxTrace.Font = ((System.Drawing.Font)(resources.GetObject("textBoxTrace.Font")));
			this.textBoxTrace.Location = ((System.Drawing.Point)(resources.GetObject("textBoxTrace.Location")));
			this.textBoxTrace.Name = "textBoxTrace";
			this.textBoxTrace.Size = ((System.Drawing.Size)(resources.GetObject("textBoxTrace.Size")));
			// 
			// panelRightMargin
			// 
			this.panelRightMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelRightMargin.Font")));
			this.panelRightMargin.Location = ((System.Drawing.Point)(resources.GetObject("panelRightMargin.Location")));
			this.panelRightMargin.Name = "panelRightMargin";
			this.panelRightMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelRightMargin.Size")));
			// 
			// panelTrace
			// 
			this.panelTrace.Font = ((System.Drawing.Font)(resources.GetObject("panelTrace.Font")));
			this.panelTrace.Location = ((System.Drawing.Point)(resources.GetObject("panelTrace.Location")));
			this.panelTrace.Name = "panelTrace";
			this.panelTrace.Size = ((System.Drawing.Size)(resources.GetObject("panelTrace.Size")));
			// 
			// linkLabelApiFmtLog
			// 
			this.linkLabelApiFmtLog.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApiFmtLog.Font")));
			this.linkLabelApiFmtLog.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApiFmtLog.Location")));
			this.linkLabelApiFmtLog.Name = "linkLabelApiFmtLog";
			// 
			// labelTrace
			// 
			this.labelTrace.Name = "labelTrace";
			// 
			// panelFileIn
			// 
			this.panelFileIn.Font = ((System.Drawing.Font)(resources.GetObject("panelFileIn.Font")));
			this.panelFileIn.Name = "panelFileIn";
			this.panelFileIn.Size = ((System.Drawing.Size)(resources.GetObject("panelFileIn.Size")));
			// 
			// labelFile
			// 
			this.labelFile.Name = "labelFile";
			// 
			// linkFileIn
			// 
			this.linkFileIn.Location = ((System.Drawing.Point)(resources.GetObject("linkFileIn.Location")));
			this.linkFileIn.Name = "linkFileIn";
			// 
			// textBoxFile
			// 
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFile.Size")));
			// 
			// panelBottomMargin
			// 
			this.panelBottomMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelBottomMargin.Font")));
			this.panelBottomMargin.Location = ((System.Drawing.Point)(resources.GetObject("panelBottomMargin.Location")));
			this.panelBottomMargin.Name = "panelBottomMargin";
			this.panelBottomMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelBottomMargin.Size")));
			// 
			// panelLeftMargin
			// 
			this.panelLeftMargin.Name = "panelLeftMargin";
			this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
			// 
			// linkLabelApply
			// 
			this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
			this.linkLabelApply.Name = "linkLabelApply";
			this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
			// 
			// linkLabelOK
			// 
			this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
			this.linkLabelOK.Name = "linkLabelOK";
			this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
			// 
			// frmActionWindowFMTAPIExecuteWorkVisualization
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowFMTAPIExecuteWorkVisualization";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.panelTrace.ResumeLayout(false);
			this.panelFileIn.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Third token of the parameter string; subclasses override it to change the option passed.
		/// </summary>
		protected virtual string VisuOption
		{
			get
			{
				return "V";
			}
		}

		protected virtual string GetParameters()
		{
			string useCarriage = "Y";
			string dateFormat = DateTime.Now.ToLongDateString();

			// Example: for file in.dat this gives "in.dat" in quotes, then Y V, then ref: followed
			// by today's long date in quotes, using the current culture.
			return String.Format("\"{0}\" {1} {2} ref:\"{3}\"",
				this.textBoxFile.Text,
				useCarriage,
				this.VisuOption,
				dateFormat);
		}

		protected override bool OnAction (IBLEItem item)
		{
			this.textBoxTrace.Clear();

			BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)item;

			this.Cursor = Cursors.WaitCursor;
			// The wait cursor is always restored; an exception from this call skips the
			// base OnAction.
			try
			{
				long trace = work.ExecuteVisualization(this.GetParameters());
				this.DisplayTrace(work, trace);
			}
			finally
			{
				this.Cursor = Cursors.Arrow;
			}
			return base.OnAction (item);
		}
	}
	
	/// <summary>
	/// Same visualization, but the parameters carry a partner chosen from a list read from the
	/// database.
	/// </summary>
	public class frmActionWindowFMTAPIExecuteWorkVisualizationEbics : frmActionWindowFMTAPIExecuteWorkVisualization
	{
        private const string SbeTable = "ENTITE";
		private const string SbeColumn = "VPNAME";

		private const string BcpTable = "VPS_PARTENAIRE";
		private const string BcpColumn = "codpartner";

		private fenvatec.Controls.ComboBoxMandatory comboBoxMandatoryPartner;
		private System.Windows.Forms.Label labelPartner;
		private System.Windows.Forms.Panel panelPartner;

		public frmActionWindowFMTAPIExecuteWorkVisualizationEbics()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && this.m != null)
			{
				this.m.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkVisualizationEbics));
            this.panelPartner = new System.Windows.Forms.Panel();
            this.comboBoxMandatoryPartner = new fenvatec.Controls.ComboBoxMandatory();
            this.labelPartner = new System.Windows.Forms.Label();
            this.panelTrace.SuspendLayout();
            this.panelFileIn.SuspendLayout();
            this.clientSpace.SuspendLayout();
            this.panelPartner.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTrace
            // 
            resources.ApplyResources(this.textBoxTrace, "textBoxTrace");
            // 
            // panelRightMargin
            // 
            resources.ApplyResources(this.panelRightMargin, "panelRightMargin");
            // 
            // panelTrace
            // 
            resources.ApplyResources(this.panelTrace, "panelTrace");
            // 
            // linkLabelApiFmtLog
            // 
            resources.ApplyResources(this.linkLabelApiFmtLog, "linkLabelApiFmtLog");
            // 
            // panelFileIn
            // 
            resources.ApplyResources(this.panelFileIn, "panelFileIn");
            // 
            // linkFileIn
            // 
            resources.ApplyResources(this.linkFileIn, "linkFileIn");
            // 
            // textBoxFile
            // 
            resources.ApplyResources(this.textBoxFile, "textBoxFile");
            // 
            // panelBottomMargin
            // 
            resources.ApplyResources(this.panelBottomMargin, "panelBottomMargin");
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
            this.clientSpace.Controls.Add(this.panelPartner);
            resources.ApplyResources(this.clientSpace, "clientSpace");
            // 
            // panelPartner
            // 
            this.panelPartner.Controls.Add(this.comboBoxMandatoryPartner);
            this.panelPartner.Controls.Add(this.labelPartner);
            resources.ApplyResources(this.panelPartner, "panelPartner");
            this.panelPartner.Name = "panelPartner";
            // 
            // comboBoxMandatoryPartner
            // 
            this.comboBoxMandatoryPartner.BackColor = System.Drawing.Color.White;
            this.comboBoxMandatoryPartner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(this.comboBoxMandatoryPartner, "comboBoxMandatoryPartner");
            this.comboBoxMandatoryPartner.MaxLength = 0;
            this.comboBoxMandatoryPartner.Name = "comboBoxMandatoryPartner";
            this.comboBoxMandatoryPartner.Regex = null;
            this.comboBoxMandatoryPartner.SelectedIndex = -1;
            this.comboBoxMandatoryPartner.Sorted = false;
            // 
            // labelPartner
            // 
            resources.ApplyResources(this.labelPartner, "labelPartner");
            this.labelPartner.Name = "labelPartner";
            // 
            // frmActionWindowFMTAPIExecuteWorkVisualizationEbics
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowFMTAPIExecuteWorkVisualizationEbics";
            this.panelTrace.ResumeLayout(false);
            this.panelFileIn.ResumeLayout(false);
            this.clientSpace.ResumeLayout(false);
            this.panelPartner.ResumeLayout(false);
            this.panelPartner.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		protected override void OnSelectItem(IBLEItem currentItem)
		{
			base.OnSelectItem(currentItem);

			this.comboBoxMandatoryPartner.Items.Clear();
			this.comboBoxMandatoryPartner.Items.AddRange(this.GetPartners(currentItem));
			// The text is cleared so that a partner from the previously selected item is not sent.
			// The DropDown style still allows typing a name that is not in the list.
			this.comboBoxMandatoryPartner.Text = "";
		}

		/// <summary>
		/// Appends the partner text even when it is empty, giving a trailing PARTNER: with no
		/// value.
		/// </summary>
		protected override string GetParameters()
		{
			return String.Format("{0} PARTNER:{1}", 
				base.GetParameters(), 
				this.comboBoxMandatoryPartner.Text);
		}

		private object[] GetPartners(IBLEItem currentItem)
		{
			BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)currentItem;

			// Obtain the product type
			string productType = (string)(BLEItemProperty)work.Project.Product.Name;
            // Define the object to be exposed in the combo
            string column;
			string table;

			// For example, a product named XP5 is looked up in the cache as P5, while BCP keeps
			// its own name.
			if (productType.EndsWith("P5"))
			{
				column = SbeColumn;
				table = SbeTable;
				productType = "P5";
			}
			else if (productType == "BCP")
			{
				column = BcpColumn;
				table = BcpTable;
			}
			else
			{
				// Other products get an empty list without querying the cache or the database.
				return new object[0];
			}

			// Obtain the connection parameters from the component connection
			string connectionString;
			string customElement;
			try
			{
				remoteclient.CCSCache connWeb = new remoteclient.CCSCache();
				try
				{
					connectionString = connWeb.GetEx("", productType, remoteclient.enRetValueType.RET);
					customElement = connWeb.GetEx("", productType, remoteclient.enRetValueType.CUSTOM1);
				}
				finally
				{
					connWeb.Close();
				}
			}
			catch(System.Exception error)
			{ 
                // A cache failure is logged and rethrown with the product description prefixed, so
                // OnSelectItem fails too.
                frmActionWindow.log.ErrorFormat("Exception in frmActionWindowFMTAPIExecuteWorkVisualizationEbics.GetPartners: {0}" + fenvatec.Exception.GetExceptionLocation(error), error.Message);
                throw new fenvatec.Exception(error.Source, work.Project.Product.Description.ToString() + ": " + error.Message);
			}

			System.Collections.ArrayList ar = new System.Collections.ArrayList();
			
			System.Data.Common.DbConnection dbConnection = null;
			try
			{
				// With a null or empty connection string no query runs and the combo is left
				// empty.
				if(connectionString != null && connectionString != "")
				{
					// Create the database connection
					dbConnection = UMAPILib.UMAPIConnection.CreateAndOpenDbConnection(connectionString, customElement, true);

					// Define the SQL Command
					string strCommand = " SELECT "	+ column + " FROM " + table + " ORDER BY " + column;

					// Create the DataAdapter
                    var oledbAdapter = UMAPILib.UMAPIExtensions.CreateDataAdapter(dbConnection, strCommand);

                    // Create the DataTable
					System.Data.DataTable services = new System.Data.DataTable("dtServices");
					oledbAdapter.Fill(services);

					foreach (System.Data.DataRow row in services.Rows)
					{
						ar.Add(row[column].ToString());
					}
				}
			}
			catch (System.Exception error)
			{
                // Query failures are only logged, so the combo gets whatever partners were added
                // before the error.
                frmActionWindow.log.ErrorFormat("Exception in frmActionWindowFMTAPIExecuteWorkVisualizationEbics.GetPartners: {0}" + fenvatec.Exception.GetExceptionLocation(error), error.Message);
			}
			finally
			{
				// The connection is closed only if it is still open.
				if (dbConnection != null && System.Data.ConnectionState.Open == dbConnection.State)
				{
					dbConnection.Close();
				}
			}

			object [] objs = new object[ar.Count];
			ar.CopyTo(objs);
			return objs;
		}
	}
}
