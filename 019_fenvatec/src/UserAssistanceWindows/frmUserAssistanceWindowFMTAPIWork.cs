/*
 * Shows one work item read-only. The Work setter fills the name, description and executable
 * labels, turns each bit of the item's work type into the state of a check box, and lists the
 * item's tasks. Check boxes are tied to bits through the WorkOption attribute on their fields,
 * which the setter finds by reflection. Adding an option therefore means declaring a field with a
 * new attribute rather than editing the setter. The resize handler keeps every check box stretched
 * to the window's right edge.
 */
using System;
using System.Windows.Forms;
using System.Text;
using MibeVio.Types;
using MibeVio.FMTAPI;


namespace fenvatec.UserAssistanceWindows {
	public class frmUserAssistanceWindowFMTAPIWork : fenvatec.UserAssistanceWindows.UserAssistanceWindow {
        private System.Windows.Forms.Label labelWork;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelExecutable;
        private System.Windows.Forms.Label labelDescriptionValue;
        private System.Windows.Forms.Label labelExecutableValue;
        /// <summary>
        /// WorkOption ties this check box to a bit of the work type; the Work setter reads its Bit
        /// and Negate through reflection.
        /// </summary>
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
        private System.Windows.Forms.Label lblWorkType;
        private System.Windows.Forms.Label labelTasks;
        private System.Windows.Forms.ListView listViewTasks;
        private System.Windows.Forms.ColumnHeader listColumnHeaderName;
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public frmUserAssistanceWindowFMTAPIWork() {
            InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserAssistanceWindowFMTAPIWork));
            this.labelWork = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelExecutable = new System.Windows.Forms.Label();
            this.labelDescriptionValue = new System.Windows.Forms.Label();
            this.labelExecutableValue = new System.Windows.Forms.Label();
            this.checkBoxVisualization = new System.Windows.Forms.CheckBox();
            this.checkBoxCommonParameters = new System.Windows.Forms.CheckBox();
            this.checkBoxStdout = new System.Windows.Forms.CheckBox();
            this.checkBoxAsynchronousTasks = new System.Windows.Forms.CheckBox();
            this.checkBoxAsynchronousProcess = new System.Windows.Forms.CheckBox();
            this.checkBoxClint = new System.Windows.Forms.CheckBox();
            this.lblWorkType = new System.Windows.Forms.Label();
            this.labelTasks = new System.Windows.Forms.Label();
            this.listViewTasks = new System.Windows.Forms.ListView();
            this.listColumnHeaderName = new System.Windows.Forms.ColumnHeader();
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
            // labelWork
            // 
            resources.ApplyResources(this.labelWork, "labelWork");
            this.labelWork.Name = "labelWork";
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // labelExecutable
            // 
            resources.ApplyResources(this.labelExecutable, "labelExecutable");
            this.labelExecutable.Name = "labelExecutable";
            // 
            // labelDescriptionValue
            // 
            resources.ApplyResources(this.labelDescriptionValue, "labelDescriptionValue");
            this.labelDescriptionValue.Name = "labelDescriptionValue";
            // 
            // labelExecutableValue
            // 
            resources.ApplyResources(this.labelExecutableValue, "labelExecutableValue");
            this.labelExecutableValue.Name = "labelExecutableValue";
            // 
            // checkBoxVisualization
            // 
            resources.ApplyResources(this.checkBoxVisualization, "checkBoxVisualization");
            this.checkBoxVisualization.Name = "checkBoxVisualization";
            // 
            // checkBoxCommonParameters
            // 
            resources.ApplyResources(this.checkBoxCommonParameters, "checkBoxCommonParameters");
            this.checkBoxCommonParameters.Name = "checkBoxCommonParameters";
            // 
            // checkBoxStdout
            // 
            resources.ApplyResources(this.checkBoxStdout, "checkBoxStdout");
            this.checkBoxStdout.Name = "checkBoxStdout";
            // 
            // checkBoxAsynchronousTasks
            // 
            resources.ApplyResources(this.checkBoxAsynchronousTasks, "checkBoxAsynchronousTasks");
            this.checkBoxAsynchronousTasks.Name = "checkBoxAsynchronousTasks";
            // 
            // checkBoxAsynchronousProcess
            // 
            resources.ApplyResources(this.checkBoxAsynchronousProcess, "checkBoxAsynchronousProcess");
            this.checkBoxAsynchronousProcess.Name = "checkBoxAsynchronousProcess";
            // 
            // checkBoxClint
            // 
            resources.ApplyResources(this.checkBoxClint, "checkBoxClint");
            this.checkBoxClint.Name = "checkBoxClint";
            // 
            // lblWorkType
            // 
            resources.ApplyResources(this.lblWorkType, "lblWorkType");
            this.lblWorkType.Name = "lblWorkType";
            // 
            // labelTasks
            // 
            resources.ApplyResources(this.labelTasks, "labelTasks");
            this.labelTasks.Name = "labelTasks";
            this.labelTasks.Click += new System.EventHandler(this.labelTasks_Click);
            // 
            // listViewTasks
            // 
            this.listViewTasks.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewTasks.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.listColumnHeaderName});
            this.listViewTasks.FullRowSelect = true;
            this.listViewTasks.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewTasks.LabelEdit = true;
            resources.ApplyResources(this.listViewTasks, "listViewTasks");
            this.listViewTasks.Name = "listViewTasks";
            this.listViewTasks.UseCompatibleStateImageBehavior = false;
            this.listViewTasks.View = System.Windows.Forms.View.Details;
            // 
            // listColumnHeaderName
            // 
            resources.ApplyResources(this.listColumnHeaderName, "listColumnHeaderName");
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
            // frmUserAssistanceWindowFMTAPIWork
            // 
            this.Controls.Add(this.checkBoxConvertToFormat);
            this.Controls.Add(this.checkBoxBankRules);
            this.Controls.Add(this.listViewTasks);
            this.Controls.Add(this.labelTasks);
            this.Controls.Add(this.checkBoxVisualization);
            this.Controls.Add(this.checkBoxCommonParameters);
            this.Controls.Add(this.checkBoxStdout);
            this.Controls.Add(this.checkBoxAsynchronousTasks);
            this.Controls.Add(this.checkBoxAsynchronousProcess);
            this.Controls.Add(this.checkBoxClint);
            this.Controls.Add(this.lblWorkType);
            this.Controls.Add(this.labelExecutableValue);
            this.Controls.Add(this.labelDescriptionValue);
            this.Controls.Add(this.labelExecutable);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelWork);
            this.Name = "frmUserAssistanceWindowFMTAPIWork";
            resources.ApplyResources(this, "$this");
            this.Resize += new System.EventHandler(this.frmUserAssistanceWindowFMTAPIWork_Resize);
            this.Controls.SetChildIndex(this.panelTitle, 0);
            this.Controls.SetChildIndex(this.labelWork, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.labelExecutable, 0);
            this.Controls.SetChildIndex(this.labelDescriptionValue, 0);
            this.Controls.SetChildIndex(this.labelExecutableValue, 0);
            this.Controls.SetChildIndex(this.lblWorkType, 0);
            this.Controls.SetChildIndex(this.checkBoxClint, 0);
            this.Controls.SetChildIndex(this.checkBoxAsynchronousProcess, 0);
            this.Controls.SetChildIndex(this.checkBoxAsynchronousTasks, 0);
            this.Controls.SetChildIndex(this.checkBoxStdout, 0);
            this.Controls.SetChildIndex(this.checkBoxCommonParameters, 0);
            this.Controls.SetChildIndex(this.checkBoxVisualization, 0);
            this.Controls.SetChildIndex(this.labelTasks, 0);
            this.Controls.SetChildIndex(this.listViewTasks, 0);
            this.Controls.SetChildIndex(this.checkBoxBankRules, 0);
            this.Controls.SetChildIndex(this.checkBoxConvertToFormat, 0);
            this.panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancel)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Matches the exact CheckBox type, so labels, the list view and any CheckBox subclass keep
        /// their layout; each check box starts 24 pixels in and reaches the client area's right
        /// edge, e.g. a 300-pixel client width gives Width 276.
        /// </summary>
        private void frmUserAssistanceWindowFMTAPIWork_Resize(object sender, System.EventArgs e) {
            foreach (Control control in Controls) {
                if (control.GetType().Equals(typeof(CheckBox))) {
                    control.Left = 24;
                    control.Width = ClientSize.Width - control.Left;
                }
            }
        }

        private void labelTasks_Click(object sender, EventArgs e) {

        }

        public BLEItemFMTAPIWork Work {
            set {
                StringBuilder labelWorkTextBuilder = new StringBuilder();
                // The label's current text serves as the composite format, so a {0} placeholder in
                // it receives the work name.
                labelWorkTextBuilder.AppendFormat(labelWork.Text, value.Name);
                labelWork.Text = labelWorkTextBuilder.ToString();
                labelDescriptionValue.Text = (string)value.Description;
                labelExecutableValue.Text = (string)value.Executable;
                foreach (System.Reflection.FieldInfo fieldInfo in GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)) {
                    object[] customAttributes = fieldInfo.GetCustomAttributes(false);
                    if (0 != customAttributes.Length) {
                        foreach (object customAttribute in customAttributes) {
                            if (customAttribute.GetType().Equals(typeof(WorkOption))) {
                                WorkOption wo = (WorkOption)customAttribute;
                                CheckBox cb = (CheckBox)fieldInfo.GetValue(this);
                                // Isolates one bit: with WorkType.Value 5 (binary 101), bit 0
                                // gives 1 and checks checkBoxClint, bit 2 gives 1 but Negate
                                // leaves checkBoxStdout unchecked, and bit 3 gives 0, which Negate
                                // turns into a checked checkBoxAsynchronousTasks.
                                int mask = 1 << wo.Bit;
                                int bit = (value.WorkType.Value & mask) >> wo.Bit;
                                bool state = (1 == bit);
                                if (wo.Negate) state = !state;
                                cb.Checked = state;
                                // Every linked check box is disabled, so the states set here can't
                                // be changed by the user.
                                cb.Enabled = false;
                            }
                        }
                    }
                }
                // The work itself is enumerated as its task collection; each task contributes its
                // Parameters as one list row.
                foreach (BLEItemFMTAPITask task in (System.Collections.IEnumerable)value) {
                    listViewTasks.Items.Add(task.Parameters);
                }
            }
		}
	}
}
