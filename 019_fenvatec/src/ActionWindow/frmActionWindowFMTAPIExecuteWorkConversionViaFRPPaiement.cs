/*
 * Fills the inherited extension panel with a transaction-code text box and a rank combo. Because
 * it is a derived type, the base panel stays visible. On each selection, the base first loads the
 * connection settings. The code box is then cleared, a validation regex is built from the allowed
 * ranks, and the rank defaults to "1". GetParameters fills the two placeholder slots with the code
 * and rank.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MibeVio;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.Types;

using fenvatec;

using UMAPILib;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIExecuteWorkConversionViaFRPPaiement : frmActionWindowFMTAPIExecuteWorkConversionExt
	{
		string[] ranks = { "0", "1" };
		
		private Label labelRank;
		private Controls.ComboBoxMandatory comboBoxMandatoryRank;
		private Label labelTransactionCode;
		private Controls.TextBoxMandatory textBoxMandatoryTransactionCode;

		public frmActionWindowFMTAPIExecuteWorkConversionViaFRPPaiement() : base()
		{
			InitializeComponent();
			// Captures the form caption after resources are applied, so the confirmation text
			// matches the localized title.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkConversionViaFRPPaiement));
			this.labelRank = new System.Windows.Forms.Label();
			this.comboBoxMandatoryRank = new fenvatec.Controls.ComboBoxMandatory();
			this.labelTransactionCode = new System.Windows.Forms.Label();
			this.textBoxMandatoryTransactionCode = new fenvatec.Controls.TextBoxMandatory();
			this.panelExt.SuspendLayout();
			this.panelFileOut.SuspendLayout();
			this.panelTrace.SuspendLayout();
			this.panelFileIn.SuspendLayout();
			this.clientSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelExt
			// 
			this.panelExt.Controls.Add(this.labelTransactionCode);
			this.panelExt.Controls.Add(this.textBoxMandatoryTransactionCode);
			this.panelExt.Controls.Add(this.labelRank);
			this.panelExt.Controls.Add(this.comboBoxMandatoryRank);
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
			// labelRank
			// 
			resources.ApplyResources(this.labelRank, "labelRank");
			this.labelRank.Name = "labelRank";
			// 
			// comboBoxMandatoryRank
			// 
			this.comboBoxMandatoryRank.BackColor = System.Drawing.Color.White;
			this.comboBoxMandatoryRank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			resources.ApplyResources(this.comboBoxMandatoryRank, "comboBoxMandatoryRank");
			this.comboBoxMandatoryRank.MaxLength = 0;
			this.comboBoxMandatoryRank.Name = "comboBoxMandatoryRank";
			this.comboBoxMandatoryRank.Regex = null;
			this.comboBoxMandatoryRank.SelectedIndex = -1;
			this.comboBoxMandatoryRank.Sorted = false;
			// 
			// labelTransactionCode
			// 
			resources.ApplyResources(this.labelTransactionCode, "labelTransactionCode");
			this.labelTransactionCode.Name = "labelTransactionCode";
			// 
			// textBoxMandatoryTransactionCode
			// 
			this.textBoxMandatoryTransactionCode.BackColor = System.Drawing.Color.White;
			this.textBoxMandatoryTransactionCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryTransactionCode, "textBoxMandatoryTransactionCode");
			this.textBoxMandatoryTransactionCode.MaxLength = 4;
			this.textBoxMandatoryTransactionCode.Name = "textBoxMandatoryTransactionCode";
			this.textBoxMandatoryTransactionCode.PasswordChar = '\0';
			this.textBoxMandatoryTransactionCode.Regex = "^[^'\"_%]{1,4}$";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFMTAPIExecuteWorkConversionViaFRPPaiement";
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
			this.textBoxMandatoryTransactionCode.Text = "";

			// String with supported ranks for validation
			string sRegex = @"^(";
			int iRank;
			// With ranks {"0","1"} this yields "^(0|1)$"; no separator follows the last entry.
			for (iRank = 0; iRank < ranks.Length; iRank++)
			{
				sRegex += ranks[iRank];
				if (iRank < ranks.Length - 1) sRegex += "|";
			}
			sRegex += @")$";

			this.comboBoxMandatoryRank.Items.Clear();
			this.comboBoxMandatoryRank.Items.AddRange(ranks);
			this.comboBoxMandatoryRank.Regex = sRegex;
			// The default rank must match the regex just assigned.
			this.comboBoxMandatoryRank.Text = "1";
		}

		protected override string GetParameters()
		{
			string sConnStrWithDB = this.ConnStr;
			if (BaseObject.IsOracleConnectionString(sConnStrWithDB))
			{
				sConnStrWithDB = BaseObject.PrepareOracleConnectionString(sConnStrWithDB);
				sConnStrWithDB += ";Initial Catalog=" + this.InitialCatalog;
			}
			// Example: "in.txt" "AB12" "1" "<conn>" "out.txt".
			return "\"" + this.textBoxFile.Text + "\" "
					+ "\"" + this.textBoxMandatoryTransactionCode.Text + "\" "
					+ "\"" + this.comboBoxMandatoryRank.Text + "\""
					+ " \"" + sConnStrWithDB + "\" "
					+ "\"" + this.textBoxFileOut.Text + "\""
				;
		}
	}
}
