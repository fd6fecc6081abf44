/*
 * Adds a spare panel to the base conversion form and, on each item selection, fetches the selected
 * work's product connection string and database name from a remote cache client. GetParameters
 * uses those values, so OnSelectItem must run first. It builds a quoted argument string: input
 * file, two empty placeholders, connection string, output file. When the form is exactly this
 * class, the empty panel is hidden once and the form shrinks by its height.
 */
using System;
using System.Windows.Forms;

using MibeVio;
using MibeVio.Types;
using MibeVio.FMTAPI;
using MibeVio.Database;

using fenvatec;
using fenvatec.Controls;
using remoteclient;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIExecuteWorkConversionExt : frmActionWindowFMTAPIExecuteWorkConversion
	{
		/// <summary>
		/// Protected so derived forms can place their own fields inside it; only this exact class
		/// hides it.
		/// </summary>
		protected System.Windows.Forms.Panel panelExt;
		/// <summary>
		/// Makes the one-time shrink happen once, so repeated selections do not subtract the panel
		/// height again.
		/// </summary>
		private bool extHidden = false;

		protected string ConnStr 
		{
			get; 
			private set;
		}
		protected string InitialCatalog
		{
			get; 
			private set;
		}

		public frmActionWindowFMTAPIExecuteWorkConversionExt() : base()
		{
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkConversionExt));
			this.panelExt = new System.Windows.Forms.Panel();
			this.panelFileOut.SuspendLayout();
			this.panelTrace.SuspendLayout();
			this.panelFileIn.SuspendLayout();
			this.clientSpace.SuspendLayout();
			this.SuspendLayout();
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
			this.clientSpace.Controls.Add(this.panelExt);
			resources.ApplyResources(this.clientSpace, "clientSpace");
			this.clientSpace.Controls.SetChildIndex(this.panelExt, 0);
			this.clientSpace.Controls.SetChildIndex(this.panelFileOut, 0);
			// 
			// panelExt
			// 
			resources.ApplyResources(this.panelExt, "panelExt");
			this.panelExt.Name = "panelExt";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFMTAPIExecuteWorkConversionExt";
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
			
			// Derived forms fill panelExt, so only the bare type collapses it and moves the
			// output-file panel up.
			if (this.GetType() == typeof(frmActionWindowFMTAPIExecuteWorkConversionExt) && !extHidden)
			{
				this.panelExt.Visible = false;
				this.panelFileOut.Top -= this.panelExt.Height;
				this.Height -= this.panelExt.Height;
				extHidden = true;
			}
			
			BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)currentItem;
			string sProduct = (string)((BLEItem)work.Project.Product).Name;
			// Any product name ending in "P5", e.g. "XYZP5", is looked up under the key "P5".
			if (sProduct.EndsWith("P5")) sProduct = "P5";
			try
			{
				ICSCache oCache = new remoteclient.CCSCacheClass();
				try
				{
					this.ConnStr = oCache.GetEx("", sProduct, enRetValueType.ConnStr);
					this.InitialCatalog = oCache.GetEx("", sProduct, enRetValueType.DatabaseName);
				}
				finally
				{
					oCache.Close();
				}
			}
			catch (System.Exception e)
			{
				// Failures are logged, then rethrown with the product description prefixed.
				log.ErrorFormat("Exception in frmActionWindowFMTAPIExecuteWorkConversion.OnSelectItem: {0}" + fenvatec.Exception.GetExceptionLocation(e), e.Message);
				throw new fenvatec.Exception(e.Source, work.Project.Product.Description.ToString() + ": " + e.Message);
			}
		}
		
		
		protected override string GetParameters()
		{
			string sConnStrWithDB = this.ConnStr;
			// Only Oracle connection strings are rewritten and given the catalog; others pass
			// through as fetched.
			if (UMAPILib.BaseObject.IsOracleConnectionString(sConnStrWithDB))
			{
				sConnStrWithDB = UMAPILib.BaseObject.PrepareOracleConnectionString(sConnStrWithDB);
				sConnStrWithDB += ";Initial Catalog=" + this.InitialCatalog;
			}
			// Example: "in.txt" "" "" "<conn>" "out.txt".
			return "\"" + this.textBoxFile.Text + "\" " + "\"" + "\"" + " " + "\"" + "\""
					+ " \"" + sConnStrWithDB + "\" "
					+ "\"" + this.textBoxFileOut.Text + "\"";
		}
	}
}
