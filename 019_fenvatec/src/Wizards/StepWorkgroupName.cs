/*
 * A wizard step that collects a workgroup name and a choice between two radio options, which it
 * maps to a security level. The designer code limits the name box to 50 characters, forces upper
 * case and gives it a character-class pattern. The constructor fills in a default name. The two
 * properties read the controls when asked, and OnEnter moves focus to the name box.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using MibeVio.Types;
using MibeVio.Environment;
using MibeVio.Database;

namespace fenvatec.Wizards
{
	/// <summary>
	/// Summary description for StepWorkgroupName.
	/// </summary>
	public class StepWorkgroupName : Step
	{
		private System.Windows.Forms.Label labelWizard;
		private System.Windows.Forms.Label labelWizard2;
		private System.Windows.Forms.Label labelWizard3;
		private System.Windows.Forms.Label labelTask1;
		private System.Windows.Forms.Panel panelTask1;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryWorkgroupName;
		private System.Windows.Forms.Label labelWorkgroupName;
		private System.Windows.Forms.Panel panelTask1Margin;
		private System.Windows.Forms.Label labelTask2;
		private System.Windows.Forms.Panel panelTask2;
		private System.Windows.Forms.Panel panelTask2Margin;
		private System.Windows.Forms.RadioButton optAdmin1;
		private System.Windows.Forms.RadioButton optAdmin0;
		

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public StepWorkgroupName()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This default has to be set after InitializeComponent, because the text box only
			// exists once the designer code has created it.
			this.textBoxMandatoryWorkgroupName.Text = "WORKGROUP";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepWorkgroupName));
            this.labelWizard = new System.Windows.Forms.Label();
            this.labelWizard2 = new System.Windows.Forms.Label();
            this.labelWizard3 = new System.Windows.Forms.Label();
            this.labelTask1 = new System.Windows.Forms.Label();
            this.panelTask1 = new System.Windows.Forms.Panel();
            this.textBoxMandatoryWorkgroupName = new fenvatec.Controls.TextBoxMandatory();
            this.labelWorkgroupName = new System.Windows.Forms.Label();
            this.panelTask1Margin = new System.Windows.Forms.Panel();
            this.labelTask2 = new System.Windows.Forms.Label();
            this.panelTask2 = new System.Windows.Forms.Panel();
            this.optAdmin1 = new System.Windows.Forms.RadioButton();
            this.optAdmin0 = new System.Windows.Forms.RadioButton();
            this.panelTask2Margin = new System.Windows.Forms.Panel();
            this.panelTask1.SuspendLayout();
            this.panelTask2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelWizard
            // 
            resources.ApplyResources(this.labelWizard, "labelWizard");
            this.labelWizard.Name = "labelWizard";
            // 
            // labelWizard2
            // 
            resources.ApplyResources(this.labelWizard2, "labelWizard2");
            this.labelWizard2.Name = "labelWizard2";
            // 
            // labelWizard3
            // 
            resources.ApplyResources(this.labelWizard3, "labelWizard3");
            this.labelWizard3.Name = "labelWizard3";
            // 
            // labelTask1
            // 
            resources.ApplyResources(this.labelTask1, "labelTask1");
            this.labelTask1.Name = "labelTask1";
            // 
            // panelTask1
            // 
            this.panelTask1.Controls.Add(this.textBoxMandatoryWorkgroupName);
            this.panelTask1.Controls.Add(this.labelWorkgroupName);
            this.panelTask1.Controls.Add(this.panelTask1Margin);
            resources.ApplyResources(this.panelTask1, "panelTask1");
            this.panelTask1.Name = "panelTask1";
            // 
            // textBoxMandatoryWorkgroupName
            // 
            this.textBoxMandatoryWorkgroupName.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMandatoryWorkgroupName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            resources.ApplyResources(this.textBoxMandatoryWorkgroupName, "textBoxMandatoryWorkgroupName");
            this.textBoxMandatoryWorkgroupName.MaxLength = 50;
            this.textBoxMandatoryWorkgroupName.Name = "textBoxMandatoryWorkgroupName";
            this.textBoxMandatoryWorkgroupName.PasswordChar = '\0';
            this.textBoxMandatoryWorkgroupName.Regex = "[A-Z0-9\\-_]";
            this.textBoxMandatoryWorkgroupName.CharacterCasing = CharacterCasing.Upper;
            // 
            // labelWorkgroupName
            // 
            resources.ApplyResources(this.labelWorkgroupName, "labelWorkgroupName");
            this.labelWorkgroupName.Name = "labelWorkgroupName";
            // 
            // panelTask1Margin
            // 
            resources.ApplyResources(this.panelTask1Margin, "panelTask1Margin");
            this.panelTask1Margin.Name = "panelTask1Margin";
            // 
            // labelTask2
            // 
            resources.ApplyResources(this.labelTask2, "labelTask2");
            this.labelTask2.Name = "labelTask2";
            // 
            // panelTask2
            // 
            this.panelTask2.Controls.Add(this.optAdmin1);
            this.panelTask2.Controls.Add(this.optAdmin0);
            this.panelTask2.Controls.Add(this.panelTask2Margin);
            resources.ApplyResources(this.panelTask2, "panelTask2");
            this.panelTask2.Name = "panelTask2";
            // 
            // optAdmin1
            // 
            resources.ApplyResources(this.optAdmin1, "optAdmin1");
            this.optAdmin1.Name = "optAdmin1";
            // 
            // optAdmin0
            // 
            this.optAdmin0.Checked = true;
            resources.ApplyResources(this.optAdmin0, "optAdmin0");
            this.optAdmin0.Name = "optAdmin0";
            this.optAdmin0.TabStop = true;
            // 
            // panelTask2Margin
            // 
            resources.ApplyResources(this.panelTask2Margin, "panelTask2Margin");
            this.panelTask2Margin.Name = "panelTask2Margin";
            // 
            // StepWorkgroupName
            // 
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelTask2);
            this.Controls.Add(this.labelTask2);
            this.Controls.Add(this.panelTask1);
            this.Controls.Add(this.labelTask1);
            this.Controls.Add(this.labelWizard3);
            this.Controls.Add(this.labelWizard2);
            this.Controls.Add(this.labelWizard);
            this.Name = "StepWorkgroupName";
            this.panelTask1.ResumeLayout(false);
            this.panelTask2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
  
		/// <summary>
		/// Returns the box's text as it stands. Typed input is already upper case because the
		/// designer sets CharacterCasing.Upper.
		/// </summary>
		public string WorkgroupName
		{
			get
			{
				return this.textBoxMandatoryWorkgroupName.Text;
			}
		}
		
		/// <summary>
		/// The designer checks optAdmin0 by default, so the result is SECURITY_ON_LOCAL unless the
		/// user picks the other option, which gives SECURITY_ON_EXJOB.
		/// </summary>
		public UMAPILib.UmapiEnums.UmapiSecurityLevelEnum CountSecurityLevel
		{
			get
			{
				if (this.optAdmin0.Checked)
				{
					return UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_ON_LOCAL;
				}
				return UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_ON_EXJOB;
			}
		}



		/// <summary>
		/// Runs each time the step is entered, so the user can type the name straight away.
		/// </summary>
		protected override void OnEnter()
		{
			this.textBoxMandatoryWorkgroupName.Select();
		}
	}
}
