/*
 * Fills the inherited extension panel with an SBE service combo and a finality combo. On each
 * selection, the base first loads the connection settings, and SBEServices then uses them to read
 * service names from the database. The finality field shows only for works whose name ends in
 * "_SCT_VIASBE". Otherwise it is hidden and the panel, output-file panel and form shrink by its
 * height. finalityHidden ensures each grow or shrink happens once per transition. GetParameters
 * fills the placeholder slots with the service and finality; the finality is empty when hidden.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

using MibeVio;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.Types;

using fenvatec;

using UMAPILib;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIExecuteWorkConversionViaSBE : frmActionWindowFMTAPIExecuteWorkConversionExt
	{
		/// <summary>
		/// Offered only for works whose name ends in "_SCT_VIASBE".
		/// </summary>
		string[] finalities = { 
						"STANDARD",
						"SALARY",
						"SUPPLIER",
						"PENSION",
						"AUTHORITIES_PAYMENT",
						"CASH",
						"CORT",
						"DIVI",
						"HEDG",
						"INTC",
						"INTE",
						"LOAN",
						"SECU",
						"SSBE",
						"TAXS",
						"TRAD",
						"VATX",
						"WHLD"
		};
		
		/// <summary>
		/// Source table and column for the service list, read by SBEServices.
		/// </summary>
		private const string sbeTable = "SRVC";
		private const string sbeColumn = "VXNAME";

		/// <summary>
		/// Starts false because the fields begin visible; every shrink must be undone by exactly
		/// one grow.
		/// </summary>
		private bool finalityHidden = false;
		private Label labelFinality;
		private Controls.ComboBoxMandatory comboBoxMandatoryFinality;
		private Label labelSBEService;
		private Controls.ComboBoxMandatory comboBoxMandatorySBEService;

		public frmActionWindowFMTAPIExecuteWorkConversionViaSBE() : base()
		{
			InitializeComponent();
			confirmationFormat = this.Text;	
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkConversionViaSBE));
			this.labelFinality = new System.Windows.Forms.Label();
			this.comboBoxMandatoryFinality = new fenvatec.Controls.ComboBoxMandatory();
			this.labelSBEService = new System.Windows.Forms.Label();
			this.comboBoxMandatorySBEService = new fenvatec.Controls.ComboBoxMandatory();
			this.panelExt.SuspendLayout();
			this.panelFileOut.SuspendLayout();
			this.panelTrace.SuspendLayout();
			this.panelFileIn.SuspendLayout();
			this.clientSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelExt
			// 
			this.panelExt.Controls.Add(this.labelSBEService);
			this.panelExt.Controls.Add(this.comboBoxMandatorySBEService);
			this.panelExt.Controls.Add(this.labelFinality);
			this.panelExt.Controls.Add(this.comboBoxMandatoryFinality);
			// 
			// panelFileOut
			// 
			resources.ApplyResources(this.panelFileOut, "panelFileOut");
			// 
			// linkFileOut
			// 
			resources.ApplyResources(this.linkFileOut, "linkFileOut");
			// 
			// textBoxFileOut
			// 
			resources.ApplyResources(this.textBoxFileOut, "textBoxFileOut");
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
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// 
			// labelFinality
			// 
			resources.ApplyResources(this.labelFinality, "labelFinality");
			this.labelFinality.Name = "labelFinality";
			// 
			// comboBoxMandatoryFinality
			// 
			this.comboBoxMandatoryFinality.BackColor = System.Drawing.Color.White;
			this.comboBoxMandatoryFinality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			resources.ApplyResources(this.comboBoxMandatoryFinality, "comboBoxMandatoryFinality");
			this.comboBoxMandatoryFinality.MaxLength = 0;
			this.comboBoxMandatoryFinality.Name = "comboBoxMandatoryFinality";
			this.comboBoxMandatoryFinality.Regex = null;
			this.comboBoxMandatoryFinality.SelectedIndex = -1;
			this.comboBoxMandatoryFinality.Sorted = false;
			// 
			// labelSBEService
			// 
			resources.ApplyResources(this.labelSBEService, "labelSBEService");
			this.labelSBEService.Name = "labelSBEService";
			// 
			// comboBoxMandatorySBEService
			// 
			this.comboBoxMandatorySBEService.BackColor = System.Drawing.Color.White;
			this.comboBoxMandatorySBEService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			resources.ApplyResources(this.comboBoxMandatorySBEService, "comboBoxMandatorySBEService");
			this.comboBoxMandatorySBEService.MaxLength = 0;
			this.comboBoxMandatorySBEService.Name = "comboBoxMandatorySBEService";
			this.comboBoxMandatorySBEService.Regex = null;
			this.comboBoxMandatorySBEService.SelectedIndex = -1;
			this.comboBoxMandatorySBEService.Sorted = false;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFMTAPIExecuteWorkConversionViaSBE";
			this.panelExt.ResumeLayout(false);
			this.panelExt.PerformLayout();
			this.panelFileOut.ResumeLayout(false);
			this.panelFileOut.PerformLayout();
			this.panelTrace.ResumeLayout(false);
			this.panelFileIn.ResumeLayout(false);
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		
		protected override void OnSelectItem(IBLEItem currentItem)
		{
			base.OnSelectItem(currentItem);
			
			BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)currentItem;
			
			this.comboBoxMandatorySBEService.Items.Clear();
			// The database is queried again on every selection; failures yield an empty list
			// rather than an exception.
			this.comboBoxMandatorySBEService.Items.AddRange(this.SBEServices);
			this.comboBoxMandatorySBEService.Text = "";
			
			if (work.Name.ToString().EndsWith("_SCT_VIASBE"))
			{
				this.comboBoxMandatoryFinality.Items.Clear();
				this.comboBoxMandatoryFinality.Items.AddRange(finalities);
				if (finalityHidden)
				{
					this.labelFinality.Visible = true;
					this.comboBoxMandatoryFinality.Visible = true;
					// Show Finality field and update form height
					this.panelExt.Height += this.comboBoxMandatoryFinality.Height;
					this.panelFileOut.Top += this.comboBoxMandatoryFinality.Height;
					this.Height += this.comboBoxMandatoryFinality.Height;
					finalityHidden = false;
				}
			}
			else if (!finalityHidden)
			{
				this.labelFinality.Visible = false;
				this.comboBoxMandatoryFinality.Visible = false;
				// Hide Finality field and update form height
				this.panelExt.Height -= this.comboBoxMandatoryFinality.Height;
				this.panelFileOut.Top -= this.comboBoxMandatoryFinality.Height;
				this.Height -= this.comboBoxMandatoryFinality.Height;
				finalityHidden = true;
			}
			// Cleared on every selection, so a hidden finality is sent as "".
			this.comboBoxMandatoryFinality.Text = "";
		}

		protected override string GetParameters()
		{
			string sConnStrWithDB = this.ConnStr;
			if (BaseObject.IsOracleConnectionString(sConnStrWithDB))
			{
				sConnStrWithDB = BaseObject.PrepareOracleConnectionString(sConnStrWithDB);
				sConnStrWithDB += ";Initial Catalog=" + this.InitialCatalog;
			}
			// Example: "in.txt" "SVC1" "" "<conn>" "out.txt".
			return "\"" + this.textBoxFile.Text + "\" "
					+ "\"" + this.comboBoxMandatorySBEService.Text + "\" "
					+ "\"" + this.comboBoxMandatoryFinality.Text + "\""
					+ " \"" + sConnStrWithDB + "\" "
					+ "\"" + this.textBoxFileOut.Text + "\""
				;
		}


		private string[] SBEServices
		{
			get
			{
				ArrayList arlServices = new ArrayList();
				
				DbConnection connection = null;

				try
				{
					// With no connection string, no query runs and an empty array is returned.
					if (!((string.IsNullOrEmpty(this.ConnStr)) || (this.ConnStr == "")))
					{
						connection = UMAPIConnection.CreateAndOpenDbConnection(this.ConnStr, this.InitialCatalog, true);
						string sSelect = "" +
							" SELECT " + sbeColumn +
							" FROM " + sbeTable +
							" ORDER BY " + sbeColumn;
						DataTable dtServices = new DataTable("dtServices");
						// Rows come back ordered by name, so the combo lists services
						// alphabetically.
						connection.CreateDataAdapter(sSelect).Fill(dtServices);
						foreach (DataRow dr in dtServices.Rows)
						{
							arlServices.Add(dr[sbeColumn].ToString());
						}
					}
				}
				catch (System.Exception e)
				{
					// Errors are logged and swallowed; the names collected before the failure,
					// often none, are returned.
					log.ErrorFormat("Exception in frmActionWindowFMTAPIExecuteWorkConversion.SBEServices: {0}" + fenvatec.Exception.GetExceptionLocation(e), e.Message);
				}
				finally
				{
					// Only an opened connection is closed, so a failed open is not closed again.
					if ((connection != null) && (System.Data.ConnectionState.Open == connection.State))
					{
						connection.Close();
					}
				}
				
				// Converted to string[] so callers can pass it straight to Items.AddRange.
				string[] arsServices = new String[arlServices.Count];
				arlServices.CopyTo(arsServices);
				return arsServices;
			}
		}
	}
}
