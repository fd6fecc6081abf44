/*
 * Shows and changes two SageID security switches held by UMAPILib.SageIDSecurity: enabled, and
 * production environment. OnSelectItem loads both into checkboxes and into fields that remember
 * the stored values. OnAction writes back only the switches whose checkbox differs, audits each
 * change, and then calls Update on the BLEUMAPISettingSageID instance.
 */
using System;
using System.Windows.Forms;
using MibeVio.UMAPI;
using GarteRia;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindowUMAPIUpdateSettingSageID.
	/// </summary>
	public class frmActionWindowUMAPIUpdateSettingSageID : frmActionWindow
	{
		private System.Windows.Forms.GroupBox groupBoxSageIDSettings;
		private System.Windows.Forms.CheckBox checkBoxSageIDEnabled;
		private System.Windows.Forms.CheckBox checkBoxProductionEnvironment;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Last values read from or written to SageIDSecurity. OnAction compares each checkbox with
		/// these, so only real changes are written and audited.
		/// </summary>
		private bool SageIDEnabled;
		private bool SageIDProductionEnvironment;

		public frmActionWindowUMAPIUpdateSettingSageID()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Window Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIUpdateSettingSageID));
			this.groupBoxSageIDSettings = new System.Windows.Forms.GroupBox();
			this.checkBoxSageIDEnabled = new System.Windows.Forms.CheckBox();
			this.checkBoxProductionEnvironment = new System.Windows.Forms.CheckBox();
			this.clientSpace.SuspendLayout();
			this.groupBoxSageIDSettings.SuspendLayout();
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
			this.clientSpace.Controls.Add(this.groupBoxSageIDSettings);
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// 
			// groupBoxSageIDSettings
			// 
			this.groupBoxSageIDSettings.Controls.Add(this.checkBoxProductionEnvironment);
			this.groupBoxSageIDSettings.Controls.Add(this.checkBoxSageIDEnabled);
			resources.ApplyResources(this.groupBoxSageIDSettings, "groupBoxSageIDSettings");
			this.groupBoxSageIDSettings.Name = "groupBoxSageIDSettings";
			this.groupBoxSageIDSettings.TabStop = false;
			// 
			// checkBoxSageIDEnabled
			// 
			resources.ApplyResources(this.checkBoxSageIDEnabled, "checkBoxSageIDEnabled");
			this.checkBoxSageIDEnabled.Name = "checkBoxSageIDEnabled";
			// 
			// checkBoxProductionEnvironment
			// 
			resources.ApplyResources(this.checkBoxProductionEnvironment, "checkBoxProductionEnvironment");
			this.checkBoxProductionEnvironment.Name = "checkBoxProductionEnvironment";
			// 
			// frmActionWindowUMAPIUpdateSettingSageID
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowUMAPIUpdateSettingSageID";
			this.clientSpace.ResumeLayout(false);
			this.groupBoxSageIDSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Ignores item. Both values are reread from SageIDSecurity on every selection, which
		/// discards unsaved checkbox changes.
		/// </summary>
		protected override void OnSelectItem(MibeVio.Types.IBLEItem item)
		{
			this.SageIDEnabled = UMAPILib.SageIDSecurity.SageIDEnabled;
			this.checkBoxSageIDEnabled.Checked = this.SageIDEnabled;

			this.SageIDProductionEnvironment = UMAPILib.SageIDSecurity.SageIDProductionEnvironment;
			this.checkBoxProductionEnvironment.Checked = this.SageIDProductionEnvironment;
		}

		protected override bool OnAction(MibeVio.Types.IBLEItem currentItem)
		{
			ResourceManager resources = new ResourceManager();
			string message = "";
			try
			{
				// The audit text is built before the write: the change template filled with the
				// resource for the new state, whose key ends in True or False from bool.ToString.
				message = string.Format(resources.GetString("Audit.UMAPIChangeSettings"), resources.GetString(string.Format("UMAPISetting.SageIDEnabled.{0}", this.checkBoxSageIDEnabled.Checked.ToString())));
				if (this.SageIDEnabled != this.checkBoxSageIDEnabled.Checked)
				{
					UMAPILib.SageIDSecurity.SageIDEnabled = this.checkBoxSageIDEnabled.Checked;
					this.SageIDEnabled = this.checkBoxSageIDEnabled.Checked;
					LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
				}
			}
			catch (System.Exception exept)
			{
				// A failed write is logged as an error with that text and rethrown, so the
				// production-environment switch is not attempted when the first switch fails.
				LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", message, exept.Message));
				throw exept;
			}

			try
			{
				message = string.Format(resources.GetString("Audit.UMAPIChangeSettings"), resources.GetString(string.Format("UMAPISetting.SageIDProductionEnvironment.{0}", this.checkBoxProductionEnvironment.Checked.ToString())));
				if (this.SageIDProductionEnvironment != this.checkBoxProductionEnvironment.Checked)
				{
					UMAPILib.SageIDSecurity.SageIDProductionEnvironment = this.checkBoxProductionEnvironment.Checked;
					this.SageIDProductionEnvironment = this.checkBoxProductionEnvironment.Checked;
					LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
				}
			}
			catch (System.Exception exept)
			{
				LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", message, exept.Message));
				throw exept;
			}

			// Runs after both blocks whether or not anything changed, but only when neither block
			// threw.
			BLEUMAPISettingSageID.GetInstance().Update();
			return true;
		}
	}
}
