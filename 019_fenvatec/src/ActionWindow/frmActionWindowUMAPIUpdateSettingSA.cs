/*
 * Shows and edits the secure-authentication certificate policy kept in UMAPILib.PasswordPolicy:
 * the revocation-list mode, how much of the chain is checked, the signature and date checks, and
 * the purge period for dead sessions. OnSelectItem reads each policy value into a private field
 * and maps it onto a checkbox or a combo index. Those fields are then the snapshot that OnAction
 * compares against. OnAction maps the controls back to policy values one setting at a time, writes
 * and audits only the values that differ, logs and rethrows any failure, and then calls Update on
 * BLEUMAPISettingSA. The two CheckedChanged handlers keep the combos enabled together with their
 * checkboxes and give each combo a default selection.
 */
using System;
using System.Windows.Forms;
using MibeVio.UMAPI;
using GarteRia;

namespace fenvatec.ActionWindow
{
    /// <summary>
    /// Summary description for frmActionWindowUMAPIUpdateSettingSA.
    /// </summary>
    public class frmActionWindowUMAPIUpdateSettingSA : frmActionWindow
    {
        private System.Windows.Forms.GroupBox groupBoxSAPolicy;
        /// <summary>
        /// Indices 0, 1 and 2 stand for EndCertificateOnly, ExcludeRoot and EntireChain in both
        /// OnSelectItem and OnAction. The combo is enabled only while checkBoxCRL is checked, but
        /// its value is saved either way.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxCertificationChain;
        /// <summary>
        /// Index 0 is Online and index 1 is Offline. NoCheck has no item here and is shown by
        /// clearing checkBoxCRL.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxCRL;
        private System.Windows.Forms.CheckBox checkBoxCRL;
        private System.Windows.Forms.CheckBox checkBoxCertificateSignature;
        private System.Windows.Forms.CheckBox checkBoxExpirationDate;
        private System.Windows.Forms.Label labelCertificationChain;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// These fields, down to SecureAuthenticationPurgePeriod, hold the values read in
        /// OnSelectItem. OnAction writes a policy value only when its newly derived value differs
        /// from the matching field.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509RevocationMode SecureAuthenticationCheckCRLMode;
        private System.Security.Cryptography.X509Certificates.X509RevocationFlag SecureAuthenticationCheckCRLFlag;
        private bool SecureAuthenticationCheckCertificateSignature;
        private System.Windows.Forms.GroupBox groupBoxSAHistorySettings;
        /// <summary>
        /// The five items, indices 0 to 4, stand for purge periods 1, 3, 7, 14 and 31.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxDeadSessions;
        private System.Windows.Forms.CheckBox checkBoxDeadSessions;
        private bool SecureAuthenticationCheckCertificateDates;
        /// <summary>
        /// Zero means purging is off, so OnSelectItem ticks checkBoxDeadSessions only when this
        /// value is above zero.
        /// </summary>
        private int SecureAuthenticationPurgePeriod;

        public frmActionWindowUMAPIUpdateSettingSA()
		{
			InitializeComponent();			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is never assigned in InitializeComponent, so this null check keeps
			// disposal from throwing.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIUpdateSettingSA));
			this.groupBoxSAPolicy = new System.Windows.Forms.GroupBox();
			this.labelCertificationChain = new System.Windows.Forms.Label();
			this.comboBoxCRL = new System.Windows.Forms.ComboBox();
			this.comboBoxCertificationChain = new System.Windows.Forms.ComboBox();
			this.checkBoxExpirationDate = new System.Windows.Forms.CheckBox();
			this.checkBoxCertificateSignature = new System.Windows.Forms.CheckBox();
			this.checkBoxCRL = new System.Windows.Forms.CheckBox();
			this.groupBoxSAHistorySettings = new System.Windows.Forms.GroupBox();
			this.comboBoxDeadSessions = new System.Windows.Forms.ComboBox();
			this.checkBoxDeadSessions = new System.Windows.Forms.CheckBox();
			this.clientSpace.SuspendLayout();
			this.groupBoxSAPolicy.SuspendLayout();
			this.groupBoxSAHistorySettings.SuspendLayout();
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
			this.clientSpace.Controls.Add(this.groupBoxSAHistorySettings);
			this.clientSpace.Controls.Add(this.groupBoxSAPolicy);
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// 
			// groupBoxSAPolicy
			// 
			this.groupBoxSAPolicy.Controls.Add(this.labelCertificationChain);
			this.groupBoxSAPolicy.Controls.Add(this.comboBoxCRL);
			this.groupBoxSAPolicy.Controls.Add(this.comboBoxCertificationChain);
			this.groupBoxSAPolicy.Controls.Add(this.checkBoxExpirationDate);
			this.groupBoxSAPolicy.Controls.Add(this.checkBoxCertificateSignature);
			this.groupBoxSAPolicy.Controls.Add(this.checkBoxCRL);
			resources.ApplyResources(this.groupBoxSAPolicy, "groupBoxSAPolicy");
			this.groupBoxSAPolicy.Name = "groupBoxSAPolicy";
			this.groupBoxSAPolicy.TabStop = false;
			// 
			// labelCertificationChain
			// 
			resources.ApplyResources(this.labelCertificationChain, "labelCertificationChain");
			this.labelCertificationChain.Name = "labelCertificationChain";
			// 
			// comboBoxCRL
			// 
			this.comboBoxCRL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxCRL, "comboBoxCRL");
			this.comboBoxCRL.Items.AddRange(new object[] {
            resources.GetString("comboBoxCRL.Items"),
            resources.GetString("comboBoxCRL.Items1")});
			this.comboBoxCRL.Name = "comboBoxCRL";
			// 
			// comboBoxCertificationChain
			// 
			this.comboBoxCertificationChain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxCertificationChain, "comboBoxCertificationChain");
			this.comboBoxCertificationChain.Items.AddRange(new object[] {
            resources.GetString("comboBoxCertificationChain.Items"),
            resources.GetString("comboBoxCertificationChain.Items1"),
            resources.GetString("comboBoxCertificationChain.Items2")});
			this.comboBoxCertificationChain.Name = "comboBoxCertificationChain";
			// 
			// checkBoxExpirationDate
			// 
			resources.ApplyResources(this.checkBoxExpirationDate, "checkBoxExpirationDate");
			this.checkBoxExpirationDate.Name = "checkBoxExpirationDate";
			// 
			// checkBoxCertificateSignature
			// 
			resources.ApplyResources(this.checkBoxCertificateSignature, "checkBoxCertificateSignature");
			this.checkBoxCertificateSignature.Name = "checkBoxCertificateSignature";
			// 
			// checkBoxCRL
			// 
			resources.ApplyResources(this.checkBoxCRL, "checkBoxCRL");
			this.checkBoxCRL.Name = "checkBoxCRL";
			this.checkBoxCRL.CheckedChanged += new System.EventHandler(this.checkBoxCRL_CheckedChanged);
			// 
			// groupBoxSAHistorySettings
			// 
			this.groupBoxSAHistorySettings.Controls.Add(this.comboBoxDeadSessions);
			this.groupBoxSAHistorySettings.Controls.Add(this.checkBoxDeadSessions);
			resources.ApplyResources(this.groupBoxSAHistorySettings, "groupBoxSAHistorySettings");
			this.groupBoxSAHistorySettings.Name = "groupBoxSAHistorySettings";
			this.groupBoxSAHistorySettings.TabStop = false;
			// 
			// comboBoxDeadSessions
			// 
			this.comboBoxDeadSessions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxDeadSessions, "comboBoxDeadSessions");
			this.comboBoxDeadSessions.Items.AddRange(new object[] {
            resources.GetString("comboBoxDeadSessions.Items"),
            resources.GetString("comboBoxDeadSessions.Items1"),
            resources.GetString("comboBoxDeadSessions.Items2"),
            resources.GetString("comboBoxDeadSessions.Items3"),
            resources.GetString("comboBoxDeadSessions.Items4")});
			this.comboBoxDeadSessions.Name = "comboBoxDeadSessions";
			// 
			// checkBoxDeadSessions
			// 
			resources.ApplyResources(this.checkBoxDeadSessions, "checkBoxDeadSessions");
			this.checkBoxDeadSessions.Name = "checkBoxDeadSessions";
			this.checkBoxDeadSessions.CheckedChanged += new System.EventHandler(this.checkBoxDeadSessions_CheckedChanged);
			// 
			// frmActionWindowUMAPIUpdateSettingSA
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowUMAPIUpdateSettingSA";
			this.clientSpace.ResumeLayout(false);
			this.groupBoxSAPolicy.ResumeLayout(false);
			this.groupBoxSAPolicy.PerformLayout();
			this.groupBoxSAHistorySettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


        /// <summary>
        /// Loads every setting from UMAPILib.PasswordPolicy into both the snapshot fields and the
        /// controls, so OnAction can later detect which settings the user changed.
        /// </summary>
        protected override void OnSelectItem(MibeVio.Types.IBLEItem item)
        {
            BLEUMAPISetting umapiSetting = BLEUMAPISetting.GetInstance();
            this.SecureAuthenticationCheckCRLMode = UMAPILib.PasswordPolicy.SecureAuthenticationCheckCRLMode;
            // NoCheck is expressed only by the unticked checkbox, and the CRL combo keeps whatever
            // index it already had.
            if (this.SecureAuthenticationCheckCRLMode == System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck)
            {
                this.checkBoxCRL.Checked = false;
            }
            else
            {
                // If this changes Checked, checkBoxCRL_CheckedChanged runs, enables both combos
                // and picks index 0 when none is selected. The switch below then sets the actual
                // index.
                this.checkBoxCRL.Checked = true;

                switch (this.SecureAuthenticationCheckCRLMode)
                {
                    case System.Security.Cryptography.X509Certificates.X509RevocationMode.Online:
                        this.comboBoxCRL.SelectedIndex = 0;
                        break;
                    case System.Security.Cryptography.X509Certificates.X509RevocationMode.Offline:
                        this.comboBoxCRL.SelectedIndex = 1;
                        break;
                    // Any mode other than Online or Offline shows as Online's index 0.
                    default:
                        this.comboBoxCRL.SelectedIndex = 0;
                        break;
                }
            }

            this.SecureAuthenticationCheckCRLFlag = UMAPILib.PasswordPolicy.SecureAuthenticationCheckCRLFlag;
            switch (this.SecureAuthenticationCheckCRLFlag)
            {
                case System.Security.Cryptography.X509Certificates.X509RevocationFlag.EndCertificateOnly:
                    this.comboBoxCertificationChain.SelectedIndex = 0;
                    break;
                case System.Security.Cryptography.X509Certificates.X509RevocationFlag.ExcludeRoot:
                    this.comboBoxCertificationChain.SelectedIndex = 1;
                    break;
                case System.Security.Cryptography.X509Certificates.X509RevocationFlag.EntireChain:
                    this.comboBoxCertificationChain.SelectedIndex = 2;
                    break;
                // A flag outside the three listed shows as EndCertificateOnly.
                default:
                    this.comboBoxCertificationChain.SelectedIndex = 0;
                    break;
            }

            this.SecureAuthenticationCheckCertificateSignature = UMAPILib.PasswordPolicy.SecureAuthenticationCheckCertificateSignature;
            this.checkBoxCertificateSignature.Checked = this.SecureAuthenticationCheckCertificateSignature;

            this.SecureAuthenticationCheckCertificateDates = UMAPILib.PasswordPolicy.SecureAuthenticationCheckCertificateDates;
            this.checkBoxExpirationDate.Checked = this.SecureAuthenticationCheckCertificateDates;

            this.SecureAuthenticationPurgePeriod = UMAPILib.PasswordPolicy.SecureAuthenticationPurgePeriod;
            // Checked is set before the index. If the handler fires, it may select index 0 first,
            // and the switch below then overrides it. For a period of 0, the selection is cleared
            // to -1.
            this.checkBoxDeadSessions.Checked = this.SecureAuthenticationPurgePeriod > 0;
            switch (this.SecureAuthenticationPurgePeriod)
            {
                case 0:
                    this.comboBoxDeadSessions.SelectedIndex = -1;
                    break;
                case 1:
                    this.comboBoxDeadSessions.SelectedIndex = 0;
                    break;
                case 3:
                    this.comboBoxDeadSessions.SelectedIndex = 1;
                    break;
                case 7:
                    this.comboBoxDeadSessions.SelectedIndex = 2;
                    break;
                case 14:
                    this.comboBoxDeadSessions.SelectedIndex = 3;
                    break;
                case 31:
                    this.comboBoxDeadSessions.SelectedIndex = 4;
                    break;
                // Any other period shows as index 0. For example, a stored 5 displays as the 1
                // entry, so saving without edits derives 1, which differs from 5 and gets written.
                default:
                    this.comboBoxDeadSessions.SelectedIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// Runs five independent blocks, one per setting. Each block derives the new value from the
        /// controls, builds its audit text, and writes and logs the value only if it differs from
        /// the snapshot. Returns true once all blocks succeed; any exception propagates to the
        /// caller.
        /// </summary>
        protected override bool OnAction(MibeVio.Types.IBLEItem currentItem)
        {
            ResourceManager resources = new ResourceManager();
            // Starts empty, so a failure in the first block before its text is built logs only the
            // separator and the error. Later blocks may log the previous block's text in the same
            // situation.
            string message = "";
            try
            {
                // This local shadows the field of the same name. Only the this-qualified name
                // refers to the loaded snapshot.
                System.Security.Cryptography.X509Certificates.X509RevocationMode SecureAuthenticationCheckCRLMode;
                if(this.checkBoxCRL.Checked)
                {
                    switch (this.comboBoxCRL.SelectedIndex)
                    {
                        case 0:
                            SecureAuthenticationCheckCRLMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.Online;
                            break;
                        case 1:
                            SecureAuthenticationCheckCRLMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.Offline;
                            break;
                        // Any other index, including -1, saves Online.
                        default:
                            SecureAuthenticationCheckCRLMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.Online;
                            break;
                    }
                }
                else
                {
                    SecureAuthenticationCheckCRLMode = System.Security.Cryptography.X509Certificates.X509RevocationMode.NoCheck;
                }
                // The setting-specific resource text is filled with the enum name, for example
                // "Offline", and that result is placed into the general audit template. The text
                // is built before the comparison, so the catch below can report it.
                message = string.Format(resources.GetString("Audit.UMAPIChangeSettings"), string.Format(resources.GetString("UMAPISetting.SecureAuthenticationCheckCRLMode"), SecureAuthenticationCheckCRLMode.ToString()));

                // An unchanged value leaves the policy untouched and adds no audit entry.
                if (this.SecureAuthenticationCheckCRLMode != SecureAuthenticationCheckCRLMode)
                {
                    UMAPILib.PasswordPolicy.SecureAuthenticationCheckCRLMode = SecureAuthenticationCheckCRLMode;
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
                }
            }
            catch (Exception exept)
            {
                // Logs the setting text together with the exception message, then rethrows. Later
                // settings and the final Update are skipped, while settings written by earlier
                // blocks stay written.
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", message, exept.Message));
                throw exept;
            }

            try
            {
                // This value is derived even when checkBoxCRL is unchecked and the combo is
                // disabled.
                System.Security.Cryptography.X509Certificates.X509RevocationFlag SecureAuthenticationCheckCRLFlag;
                switch (this.comboBoxCertificationChain.SelectedIndex)
                {
                    case 0:
                        SecureAuthenticationCheckCRLFlag = System.Security.Cryptography.X509Certificates.X509RevocationFlag.EndCertificateOnly;
                        break;
                    case 1:
                        SecureAuthenticationCheckCRLFlag = System.Security.Cryptography.X509Certificates.X509RevocationFlag.ExcludeRoot;
                        break;
                    case 2:
                        SecureAuthenticationCheckCRLFlag = System.Security.Cryptography.X509Certificates.X509RevocationFlag.EntireChain;
                        break;
                    // Any other index, including -1, saves EntireChain.
                    default:
                        SecureAuthenticationCheckCRLFlag = System.Security.Cryptography.X509Certificates.X509RevocationFlag.EntireChain;
                        break;
                }
                message = string.Format(resources.GetString("Audit.UMAPIChangeSettings"), string.Format(resources.GetString("UMAPISetting.SecureAuthenticationCheckCRLFlag"), SecureAuthenticationCheckCRLFlag.ToString()));
                if (this.SecureAuthenticationCheckCRLFlag != SecureAuthenticationCheckCRLFlag)
                {
                    UMAPILib.PasswordPolicy.SecureAuthenticationCheckCRLFlag = SecureAuthenticationCheckCRLFlag;
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
                }
            }
            catch (Exception exept)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", message, exept.Message));
                throw exept;
            }

            try
            {
                // The resource key ends in the checkbox state's ToString, True or False, so each
                // state has its own audit text.
                message = string.Format(resources.GetString("Audit.UMAPIChangeSettings"), string.Format(resources.GetString(string.Format("UMAPISetting.SecureAuthenticationCheckCertificateSignature.{0}", this.checkBoxCertificateSignature.Checked.ToString()))));
                if (this.SecureAuthenticationCheckCertificateSignature != this.checkBoxCertificateSignature.Checked)
                {
                    UMAPILib.PasswordPolicy.SecureAuthenticationCheckCertificateSignature = this.checkBoxCertificateSignature.Checked;
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
                }
            }
            catch (Exception exept)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", message, exept.Message));
                throw exept;
            }

            try
            {
                // Same pattern as the signature block: the key suffix follows
                // checkBoxExpirationDate.Checked.
                message = string.Format(resources.GetString("Audit.UMAPIChangeSettings"), string.Format(resources.GetString(string.Format("UMAPISetting.SecureAuthenticationCheckCertificateDates.{0}", this.checkBoxExpirationDate.Checked.ToString()))));
                if (this.SecureAuthenticationCheckCertificateDates != this.checkBoxExpirationDate.Checked)
                {
                    UMAPILib.PasswordPolicy.SecureAuthenticationCheckCertificateDates = this.checkBoxExpirationDate.Checked;
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
                }
            }
            catch (Exception exept)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", message, exept.Message));
                throw exept;
            }

            try
            {
                // This local shadows the snapshot field. It becomes 0 when checkBoxDeadSessions is
                // unticked.
                int SecureAuthenticationPurgePeriod;
                if (this.checkBoxDeadSessions.Checked)
                {
                    switch (this.comboBoxDeadSessions.SelectedIndex)
                    {
                        case 0:
                            SecureAuthenticationPurgePeriod = 1;
                            break;
                        case 1:
                            SecureAuthenticationPurgePeriod = 3;
                            break;
                        case 2:
                            SecureAuthenticationPurgePeriod = 7;
                            break;
                        case 3:
                            SecureAuthenticationPurgePeriod = 14;
                            break;
                        case 4:
                            SecureAuthenticationPurgePeriod = 31;
                            break;
                        // Any other index, including -1, saves a period of 1.
                        default:
                            SecureAuthenticationPurgePeriod = 1;
                            break;
                    }
                }
                else
                {
                    SecureAuthenticationPurgePeriod = 0;
                }
                // The derived number goes into the text. For example, index 2 gives 7.
                message = string.Format(resources.GetString("Audit.UMAPIChangeSettings"), string.Format(resources.GetString("UMAPISetting.SecureAuthenticationPurgePeriod"), SecureAuthenticationPurgePeriod));
                if (this.SecureAuthenticationPurgePeriod != SecureAuthenticationPurgePeriod)
                {
                    UMAPILib.PasswordPolicy.SecureAuthenticationPurgePeriod = SecureAuthenticationPurgePeriod;
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
                }
            }
            catch (Exception exept)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", message, exept.Message));
                throw exept;
            }

            // Reached only when all five blocks have finished without throwing.
            BLEUMAPISettingSA.GetInstance().Update();
            return true;
        }

        /// <summary>
        /// Ties both CRL combos to the checkbox, and picks index 0 on enabling so a ticked box
        /// never leaves a combo without a selection.
        /// </summary>
        private void checkBoxCRL_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxCRL.Enabled = this.checkBoxCRL.Checked;
            this.comboBoxCertificationChain.Enabled = this.checkBoxCRL.Checked;
            if (this.comboBoxCRL.Enabled && (this.comboBoxCRL.SelectedIndex == -1))
            {
                this.comboBoxCRL.SelectedIndex = 0;
            }
            if (this.comboBoxCertificationChain.Enabled && (this.comboBoxCertificationChain.SelectedIndex == -1))
            {
                this.comboBoxCertificationChain.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Ties the period combo to its checkbox, and picks index 0 (a period of 1) on enabling
        /// when nothing is selected.
        /// </summary>
        private void checkBoxDeadSessions_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxDeadSessions.Enabled = this.checkBoxDeadSessions.Checked;
            if (this.comboBoxDeadSessions.Enabled && (this.comboBoxDeadSessions.SelectedIndex == -1))
            {
                this.comboBoxDeadSessions.SelectedIndex = 0;
            }
        }
    }
}
