/*
 * Edits a work type as a bit field: setting WorkType spreads its bits over the check boxes, and
 * OnValidation folds the check boxes back into the stored value. Both directions find the check
 * boxes by reflection through the WorkOption attribute on each field, which gives the bit index
 * and whether the box shows the bit inverted. The check box named checkBoxClint is forced on at
 * validation, so bit 0 is always set in the result. The resize handler lays the check boxes out
 * between equal margins.
 */
using System;
using System.Windows.Forms;
using MibeVio.Types;


namespace fenvatec.UserAssistanceWindows {
	public class frmUserAssistanceWindowFMTAPIWorkType : fenvatec.UserAssistanceWindows.UserAssistanceWindow {
        private System.Windows.Forms.Label lblWorkType;
        [WorkOption(0, false)]
        private System.Windows.Forms.CheckBox checkBoxClint;
        [WorkOption(1, false)]
        private System.Windows.Forms.CheckBox checkBoxAsynchronousProcess;
        [WorkOption(2, true)]
        private System.Windows.Forms.CheckBox checkBoxStdout;
        [WorkOption(3, true)]
        private System.Windows.Forms.CheckBox checkBoxAsynchronousTasks;
        [WorkOption(4, false)]
        private System.Windows.Forms.CheckBox checkBoxCommonParameters;
        [WorkOption(5, false)]
        private System.Windows.Forms.CheckBox checkBoxVisualization;
        [WorkOption(6, false)]
        private System.Windows.Forms.CheckBox checkBoxBankRules;
        [WorkOption(7, false)]
        private System.Windows.Forms.CheckBox checkBoxConvertToFormat;
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Bit field last set through WorkType or rebuilt by OnValidation; the getter returns it as
        /// it stands.
        /// </summary>
        private int workType;
        /// <summary>
        /// Left margin of the label and the check boxes; the resize handler also keeps the same
        /// space free on the right.
        /// </summary>
        private int UAWMargin = 4;
        private string cszCheckBoxClintName = "checkBoxClint";


        public frmUserAssistanceWindowFMTAPIWorkType() {
			InitializeComponent();
            
            lblWorkType.Left = UAWMargin;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserAssistanceWindowFMTAPIWorkType));
            this.lblWorkType = new System.Windows.Forms.Label();
            this.checkBoxClint = new System.Windows.Forms.CheckBox();
            this.checkBoxAsynchronousProcess = new System.Windows.Forms.CheckBox();
            this.checkBoxAsynchronousTasks = new System.Windows.Forms.CheckBox();
            this.checkBoxStdout = new System.Windows.Forms.CheckBox();
            this.checkBoxCommonParameters = new System.Windows.Forms.CheckBox();
            this.checkBoxVisualization = new System.Windows.Forms.CheckBox();
            this.checkBoxBankRules = new System.Windows.Forms.CheckBox();
            this.checkBoxConvertToFormat = new System.Windows.Forms.CheckBox();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            resources.ApplyResources(this.panelTitle, "panelTitle");
            // 
            // pictureBoxValidate
            // 
            resources.ApplyResources(this.pictureBoxValidate, "pictureBoxValidate");
            // 
            // panelTitleSep2
            // 
            resources.ApplyResources(this.panelTitleSep2, "panelTitleSep2");
            // 
            // pictureBoxCancel
            // 
            resources.ApplyResources(this.pictureBoxCancel, "pictureBoxCancel");
            // 
            // panelTitleSep1
            // 
            resources.ApplyResources(this.panelTitleSep1, "panelTitleSep1");
            // 
            // lblWorkType
            // 
            resources.ApplyResources(this.lblWorkType, "lblWorkType");
            this.lblWorkType.Name = "lblWorkType";
            // 
            // checkBoxClint
            // 
            resources.ApplyResources(this.checkBoxClint, "checkBoxClint");
            this.checkBoxClint.Name = "checkBoxClint";
            // 
            // checkBoxAsynchronousProcess
            // 
            resources.ApplyResources(this.checkBoxAsynchronousProcess, "checkBoxAsynchronousProcess");
            this.checkBoxAsynchronousProcess.Name = "checkBoxAsynchronousProcess";
            // 
            // checkBoxAsynchronousTasks
            // 
            resources.ApplyResources(this.checkBoxAsynchronousTasks, "checkBoxAsynchronousTasks");
            this.checkBoxAsynchronousTasks.Name = "checkBoxAsynchronousTasks";
            // 
            // checkBoxStdout
            // 
            resources.ApplyResources(this.checkBoxStdout, "checkBoxStdout");
            this.checkBoxStdout.Name = "checkBoxStdout";
            // 
            // checkBoxCommonParameters
            // 
            resources.ApplyResources(this.checkBoxCommonParameters, "checkBoxCommonParameters");
            this.checkBoxCommonParameters.Name = "checkBoxCommonParameters";
            // 
            // checkBoxVisualization
            // 
            resources.ApplyResources(this.checkBoxVisualization, "checkBoxVisualization");
            this.checkBoxVisualization.Name = "checkBoxVisualization";
            // 
            // checkBoxBankRules
            // 
            resources.ApplyResources(this.checkBoxBankRules, "checkBoxBankRules");
            this.checkBoxBankRules.Name = "checkBoxBankRules";
            // 
            // checkBoxConvertToFormat
            // 
            resources.ApplyResources(this.checkBoxConvertToFormat, "checkBoxConvertToFormat");
            this.checkBoxConvertToFormat.Name = "checkBoxConvertToFormat";
            // 
            // frmUserAssistanceWindowFMTAPIWorkType
            // 
            this.Controls.Add(this.checkBoxConvertToFormat);
            this.Controls.Add(this.checkBoxBankRules);
            this.Controls.Add(this.checkBoxVisualization);
            this.Controls.Add(this.checkBoxCommonParameters);
            this.Controls.Add(this.checkBoxStdout);
            this.Controls.Add(this.checkBoxAsynchronousTasks);
            this.Controls.Add(this.checkBoxAsynchronousProcess);
            this.Controls.Add(this.checkBoxClint);
            this.Controls.Add(this.lblWorkType);
            this.Name = "frmUserAssistanceWindowFMTAPIWorkType";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.frmUserAssistanceWindowFMTAPIWorkType_Resize);
            this.Controls.SetChildIndex(this.panelTitle, 0);
            this.Controls.SetChildIndex(this.lblWorkType, 0);
            this.Controls.SetChildIndex(this.checkBoxClint, 0);
            this.Controls.SetChildIndex(this.checkBoxAsynchronousProcess, 0);
            this.Controls.SetChildIndex(this.checkBoxAsynchronousTasks, 0);
            this.Controls.SetChildIndex(this.checkBoxStdout, 0);
            this.Controls.SetChildIndex(this.checkBoxCommonParameters, 0);
            this.Controls.SetChildIndex(this.checkBoxVisualization, 0);
            this.Controls.SetChildIndex(this.checkBoxBankRules, 0);
            this.Controls.SetChildIndex(this.checkBoxConvertToFormat, 0);
            this.panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancel)).EndInit();
            this.ResumeLayout(false);

        }

        public int WorkType
        {
            get { return workType; }

            set {
                workType = value;

                foreach (System.Reflection.FieldInfo fieldInfo in GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
                {
                    object[] customAttributes = fieldInfo.GetCustomAttributes(false);
                    if (0 != customAttributes.Length)
                    {
                        foreach (object customAttribute in customAttributes)
                        {
                            if (customAttribute.GetType().Equals(typeof(WorkOption)))
                            {
                                WorkOption wo = (WorkOption)customAttribute;
                                CheckBox cb = (CheckBox)fieldInfo.GetValue(this);
                                int mask = 1 << wo.Bit;
                                int bit = (value & mask) >> wo.Bit;
                                bool state = (1 == bit);
                                if (wo.Negate) state = !state;
                                cb.Checked = state;
                                // Follows the form's own Enabled state, so a disabled window shows
                                // the bits without letting them change.
                                cb.Enabled = Enabled;
                            }
                        }
                    }
                }
            }
        }

        protected override void OnValidation()
        {
            // Rebuilt from zero, so only bits 0 to 7 survive a round trip: WorkType 260 (bits 8
            // and 2) leaves checkBoxStdout unchecked and checkBoxAsynchronousTasks checked, and
            // validation returns 5.
            workType = 0;

            foreach (System.Reflection.FieldInfo fieldInfo in GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                object[] customAttributes = fieldInfo.GetCustomAttributes(false);
                if (0 != customAttributes.Length)
                {
                    foreach (object customAttribute in customAttributes)
                    {
                        if (customAttribute.GetType().Equals(typeof(WorkOption)))
                        {
                            WorkOption wo = (WorkOption)customAttribute;
                            CheckBox cb = (CheckBox)fieldInfo.GetValue(this);
                            // Forcing this box on before reading it keeps bit 0 set whatever the
                            // user chose.
                            if (cszCheckBoxClintName == cb.Name)
                            {
                                cb.Checked = true;
                            }
                            bool state = cb.Checked;
                            if (wo.Negate) state = !state;
                            // Each attribute names a different bit, so adding the shifted values
                            // equals OR-ing them; with nothing checked but the forced box, Stdout
                            // and AsynchronousTasks are negated into bits 2 and 3, giving 1 + 4 +
                            // 8 = 13.
                            int bit = (state ?  1 : 0) << wo.Bit;
                            workType += bit;
                        }
                    }
                }
            }

        }

        private void frmUserAssistanceWindowFMTAPIWorkType_Resize(object sender, System.EventArgs e) {
            // Subtracts both margins: a 200-pixel client area gives 192-pixel check boxes running
            // from x 4 to 196.
            int width = ClientSize.Width - 2 * UAWMargin;
            foreach (Control control in Controls) {
                if (control.GetType().Equals(typeof(CheckBox))) {
                    control.Left = UAWMargin;
                    control.Width = width;
                }
            }
        }
    }
}
