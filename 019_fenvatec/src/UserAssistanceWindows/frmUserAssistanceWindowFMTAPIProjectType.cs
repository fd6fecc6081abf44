/*
 * Shows a set of check boxes and maps them to and from one bit mask held in a long. Each check box
 * field carries a WorkOption attribute giving its bit number, counted from 1. The Type setter
 * finds those fields by reflection, checks each box whose bit is set and copies the form's Enabled
 * state onto it. OnValidation goes the other way and rebuilds the mask from the boxes that are
 * checked.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace fenvatec.UserAssistanceWindows
{
	/// <summary>
	/// frmUserAssistanceWindowFMTAPIProjectType 의 요약 설명입니다.
	/// </summary>
	public class frmUserAssistanceWindowFMTAPIProjectType : UserAssistanceWindow
	{
		private System.Windows.Forms.Label lblProjectType;
		private System.Windows.Forms.Panel panelLeftMargin;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Bit numbers run 1 to 9 here, then 17 to 21. This form has no box for bits 10 to 16.
		/// </summary>
		[WorkOption(1, false)]
		private System.Windows.Forms.CheckBox checkBoxDomestictransfer;
		[WorkOption(2, false)]
		private System.Windows.Forms.CheckBox checkBoxTreasurytransfer;
		[WorkOption(3, false)]
		private System.Windows.Forms.CheckBox checkBoxInternationaltransfer;
		[WorkOption(4, false)]
		private System.Windows.Forms.CheckBox checkBoxMaturitytransfer;
		[WorkOption(5, false)]
		private System.Windows.Forms.CheckBox checkBoxDomesticdirectdebit;
		[WorkOption(6, false)]
		private System.Windows.Forms.CheckBox checkBoxEarlycredit;
		[WorkOption(7, false)]
		private System.Windows.Forms.CheckBox checkBoxClientdraft;
		[WorkOption(8, false)]
		private System.Windows.Forms.CheckBox checkBoxCreditLetter;
		[WorkOption(9, false)]
		private System.Windows.Forms.CheckBox checkBoxCheque;
		[WorkOption(17, false)]
		private System.Windows.Forms.CheckBox checkBoxAccountstatement;
		[WorkOption(18, false)]
		private System.Windows.Forms.CheckBox checkBoxAcknowledgement;
		[WorkOption(19, false)]
		private System.Windows.Forms.CheckBox checkBoxReporting;
		[WorkOption(20, false)]
		private System.Windows.Forms.CheckBox checkBoxIntraday;
		[WorkOption(21, false)]
		private System.Windows.Forms.CheckBox checkBoxCreditLetterAcknowledgment;
		private System.Windows.Forms.Panel panelSep;
		/// <summary>
		/// The mask as last set through Type or rebuilt by OnValidation.
		/// </summary>
		private long type;

		public frmUserAssistanceWindowFMTAPIProjectType()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			type = 0;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form 디자이너에서 생성한 코드
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserAssistanceWindowFMTAPIProjectType));
            this.lblProjectType = new System.Windows.Forms.Label();
            this.panelLeftMargin = new System.Windows.Forms.Panel();
            this.checkBoxCreditLetter = new System.Windows.Forms.CheckBox();
            this.checkBoxClientdraft = new System.Windows.Forms.CheckBox();
            this.checkBoxEarlycredit = new System.Windows.Forms.CheckBox();
            this.checkBoxDomesticdirectdebit = new System.Windows.Forms.CheckBox();
            this.checkBoxMaturitytransfer = new System.Windows.Forms.CheckBox();
            this.checkBoxInternationaltransfer = new System.Windows.Forms.CheckBox();
            this.checkBoxTreasurytransfer = new System.Windows.Forms.CheckBox();
            this.checkBoxDomestictransfer = new System.Windows.Forms.CheckBox();
            this.panelSep = new System.Windows.Forms.Panel();
            this.checkBoxCreditLetterAcknowledgment = new System.Windows.Forms.CheckBox();
            this.checkBoxIntraday = new System.Windows.Forms.CheckBox();
            this.checkBoxReporting = new System.Windows.Forms.CheckBox();
            this.checkBoxAcknowledgement = new System.Windows.Forms.CheckBox();
            this.checkBoxAccountstatement = new System.Windows.Forms.CheckBox();
            this.checkBoxCheque = new System.Windows.Forms.CheckBox();
            this.panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.Name = "panelTitle";
            // 
            // pictureBoxValidate
            // 
            this.pictureBoxValidate.Name = "pictureBoxValidate";
            // 
            // panelTitleSep2
            // 
            this.panelTitleSep2.Name = "panelTitleSep2";
            // 
            // pictureBoxCancel
            // 
            this.pictureBoxCancel.Name = "pictureBoxCancel";
            // 
            // panelTitleSep1
            // 
            this.panelTitleSep1.Name = "panelTitleSep1";
            // 
            // lblProjectType
            // 
            resources.ApplyResources(this.lblProjectType, "lblProjectType");
            this.lblProjectType.Name = "lblProjectType";
            // 
            // panelLeftMargin
            // 
            resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
            this.panelLeftMargin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelLeftMargin.BackgroundImage")));
            this.panelLeftMargin.Name = "panelLeftMargin";
            // 
            // checkBoxCreditLetter
            // 
            resources.ApplyResources(this.checkBoxCreditLetter, "checkBoxCreditLetter");
            this.checkBoxCreditLetter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxCreditLetter.BackgroundImage")));
            this.checkBoxCreditLetter.Name = "checkBoxCreditLetter";
            // 
            // checkBoxClientdraft
            // 
            resources.ApplyResources(this.checkBoxClientdraft, "checkBoxClientdraft");
            this.checkBoxClientdraft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxClientdraft.BackgroundImage")));
            this.checkBoxClientdraft.Name = "checkBoxClientdraft";
            // 
            // checkBoxEarlycredit
            // 
            resources.ApplyResources(this.checkBoxEarlycredit, "checkBoxEarlycredit");
            this.checkBoxEarlycredit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxEarlycredit.BackgroundImage")));
            this.checkBoxEarlycredit.Name = "checkBoxEarlycredit";
            // 
            // checkBoxDomesticdirectdebit
            // 
            resources.ApplyResources(this.checkBoxDomesticdirectdebit, "checkBoxDomesticdirectdebit");
            this.checkBoxDomesticdirectdebit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDomesticdirectdebit.BackgroundImage")));
            this.checkBoxDomesticdirectdebit.Name = "checkBoxDomesticdirectdebit";
            // 
            // checkBoxMaturitytransfer
            // 
            resources.ApplyResources(this.checkBoxMaturitytransfer, "checkBoxMaturitytransfer");
            this.checkBoxMaturitytransfer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxMaturitytransfer.BackgroundImage")));
            this.checkBoxMaturitytransfer.Name = "checkBoxMaturitytransfer";
            // 
            // checkBoxInternationaltransfer
            // 
            resources.ApplyResources(this.checkBoxInternationaltransfer, "checkBoxInternationaltransfer");
            this.checkBoxInternationaltransfer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxInternationaltransfer.BackgroundImage")));
            this.checkBoxInternationaltransfer.Name = "checkBoxInternationaltransfer";
            // 
            // checkBoxTreasurytransfer
            // 
            resources.ApplyResources(this.checkBoxTreasurytransfer, "checkBoxTreasurytransfer");
            this.checkBoxTreasurytransfer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxTreasurytransfer.BackgroundImage")));
            this.checkBoxTreasurytransfer.Name = "checkBoxTreasurytransfer";
            // 
            // checkBoxDomestictransfer
            // 
            resources.ApplyResources(this.checkBoxDomestictransfer, "checkBoxDomestictransfer");
            this.checkBoxDomestictransfer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDomestictransfer.BackgroundImage")));
            this.checkBoxDomestictransfer.Name = "checkBoxDomestictransfer";
            // 
            // panelSep
            // 
            resources.ApplyResources(this.panelSep, "panelSep");
            this.panelSep.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelSep.BackgroundImage")));
            this.panelSep.Name = "panelSep";
            // 
            // checkBoxCreditLetterAcknowledgment
            // 
            resources.ApplyResources(this.checkBoxCreditLetterAcknowledgment, "checkBoxCreditLetterAcknowledgment");
            this.checkBoxCreditLetterAcknowledgment.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxCreditLetterAcknowledgment.BackgroundImage")));
            this.checkBoxCreditLetterAcknowledgment.Name = "checkBoxCreditLetterAcknowledgment";
            // 
            // checkBoxIntraday
            // 
            resources.ApplyResources(this.checkBoxIntraday, "checkBoxIntraday");
            this.checkBoxIntraday.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxIntraday.BackgroundImage")));
            this.checkBoxIntraday.Name = "checkBoxIntraday";
            // 
            // checkBoxReporting
            // 
            resources.ApplyResources(this.checkBoxReporting, "checkBoxReporting");
            this.checkBoxReporting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxReporting.BackgroundImage")));
            this.checkBoxReporting.Name = "checkBoxReporting";
            // 
            // checkBoxAcknowledgement
            // 
            resources.ApplyResources(this.checkBoxAcknowledgement, "checkBoxAcknowledgement");
            this.checkBoxAcknowledgement.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxAcknowledgement.BackgroundImage")));
            this.checkBoxAcknowledgement.Name = "checkBoxAcknowledgement";
            // 
            // checkBoxAccountstatement
            // 
            resources.ApplyResources(this.checkBoxAccountstatement, "checkBoxAccountstatement");
            this.checkBoxAccountstatement.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxAccountstatement.BackgroundImage")));
            this.checkBoxAccountstatement.Name = "checkBoxAccountstatement";
            // 
            // checkBoxCheque
            // 
            resources.ApplyResources(this.checkBoxCheque, "checkBoxCheque");
            this.checkBoxCheque.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxCheque.BackgroundImage")));
            this.checkBoxCheque.Name = "checkBoxCheque";
            // 
            // frmUserAssistanceWindowFMTAPIProjectType
            // 
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.checkBoxCreditLetterAcknowledgment);
            this.Controls.Add(this.checkBoxIntraday);
            this.Controls.Add(this.checkBoxReporting);
            this.Controls.Add(this.checkBoxAcknowledgement);
            this.Controls.Add(this.checkBoxAccountstatement);
            this.Controls.Add(this.checkBoxCheque);
            this.Controls.Add(this.panelSep);
            this.Controls.Add(this.checkBoxCreditLetter);
            this.Controls.Add(this.checkBoxClientdraft);
            this.Controls.Add(this.checkBoxEarlycredit);
            this.Controls.Add(this.checkBoxDomesticdirectdebit);
            this.Controls.Add(this.checkBoxMaturitytransfer);
            this.Controls.Add(this.checkBoxInternationaltransfer);
            this.Controls.Add(this.checkBoxTreasurytransfer);
            this.Controls.Add(this.checkBoxDomestictransfer);
            this.Controls.Add(this.panelLeftMargin);
            this.Controls.Add(this.lblProjectType);
            this.Name = "frmUserAssistanceWindowFMTAPIProjectType";
            this.Controls.SetChildIndex(this.panelTitle, 0);
            this.Controls.SetChildIndex(this.lblProjectType, 0);
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.checkBoxDomestictransfer, 0);
            this.Controls.SetChildIndex(this.checkBoxTreasurytransfer, 0);
            this.Controls.SetChildIndex(this.checkBoxInternationaltransfer, 0);
            this.Controls.SetChildIndex(this.checkBoxMaturitytransfer, 0);
            this.Controls.SetChildIndex(this.checkBoxDomesticdirectdebit, 0);
            this.Controls.SetChildIndex(this.checkBoxEarlycredit, 0);
            this.Controls.SetChildIndex(this.checkBoxClientdraft, 0);
            this.Controls.SetChildIndex(this.checkBoxCreditLetter, 0);
            this.Controls.SetChildIndex(this.panelSep, 0);
            this.Controls.SetChildIndex(this.checkBoxCheque, 0);
            this.Controls.SetChildIndex(this.checkBoxAccountstatement, 0);
            this.Controls.SetChildIndex(this.checkBoxAcknowledgement, 0);
            this.Controls.SetChildIndex(this.checkBoxReporting, 0);
            this.Controls.SetChildIndex(this.checkBoxIntraday, 0);
            this.Controls.SetChildIndex(this.checkBoxCreditLetterAcknowledgment, 0);
            this.panelTitle.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		public long Type {
			set {
				type = value;
				// Reflection also finds private fields, so this needs InitializeComponent to have
				// created the boxes first. Any WorkOption field that is not a CheckBox makes the
				// cast throw.
				FieldInfo[]	fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				foreach(FieldInfo field in fields)
				{
					object[] customAttributes = field.GetCustomAttributes(false);
					if(customAttributes.Length > 0)
					{
						foreach(object customAttribute in customAttributes)
						{
							if(customAttribute.GetType().Equals(typeof(WorkOption)))
							{
								WorkOption	workOption = (WorkOption)customAttribute;
								CheckBox	option = (CheckBox)field.GetValue(this);
								// Bit n is tested as (type >> (n-1)) & 1. For example, Type = 3
								// checks the boxes for bits 1 and 2 only.
								if(((type >> (workOption.Bit - 1)) & 1) > 0)
								{
									option.Checked = true;
								}
								else
								{
									option.Checked = false;
								}
								// Set Enabled before Type if the boxes should follow it.
								option.Enabled = Enabled;
							}
						}
					}
				}
			}
			get {
				return type;
			}
		}
		protected override void OnValidation() {
			// The mask is rebuilt from zero, so bits with no box (10 to 16) are dropped even if
			// Type had them.
			type = 0;
			FieldInfo[]	fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			long	vv;

			foreach(FieldInfo field in fields)
			{
				object[] customAttributes = field.GetCustomAttributes(false);
				if(customAttributes.Length > 0)
				{
					foreach(object customAttribute in customAttributes)
					{
						if(customAttribute.GetType().Equals(typeof(WorkOption)))
						{
							WorkOption	workOption = (WorkOption)customAttribute;
							CheckBox	option = (CheckBox)field.GetValue(this);
							vv = 1;
							// Bit 17 adds 1 << 16 = 65536.
							if(option.Checked)
								type += vv << (workOption.Bit - 1);
						}
					}
				}
			}
		}
    }
}
