/*
 * Modal dialog that reports a wizard failure: the wizard, step, source and message labels,
 * followed by the full message list. ShowError fills the labels and list before showing the
 * dialog. The Save button writes the same message array, one message per line, to a file the user
 * picks.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace fenvatec.Wizards
{
	/// <summary>
	/// Summary description for WizardError.
	/// </summary>
	public class WizardError : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.PictureBox pictureBox;
		protected System.Windows.Forms.Label labelStep;
		private System.Windows.Forms.Label labelSource;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Label labelWizard;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.ListBox listBoxMessages;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Kept from ShowError so the Save button writes the original objects, not the list box
		/// items.
		/// </summary>
		private object[] messages;

		public WizardError()
		{
			InitializeComponent();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardError));
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.labelStep = new System.Windows.Forms.Label();
			this.labelSource = new System.Windows.Forms.Label();
			this.labelMessage = new System.Windows.Forms.Label();
			this.labelWizard = new System.Windows.Forms.Label();
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.listBoxMessages = new System.Windows.Forms.ListBox();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			resources.ApplyResources(this.pictureBox, "pictureBox");
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.TabStop = false;
			// 
			// labelStep
			// 
			resources.ApplyResources(this.labelStep, "labelStep");
			this.labelStep.Name = "labelStep";
			// 
			// labelSource
			// 
			resources.ApplyResources(this.labelSource, "labelSource");
			this.labelSource.Name = "labelSource";
			// 
			// labelMessage
			// 
			resources.ApplyResources(this.labelMessage, "labelMessage");
			this.labelMessage.Name = "labelMessage";
			// 
			// labelWizard
			// 
			resources.ApplyResources(this.labelWizard, "labelWizard");
			this.labelWizard.Name = "labelWizard";
			// 
			// panelTop
			// 
			resources.ApplyResources(this.panelTop, "panelTop");
			this.panelTop.Name = "panelTop";
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonSave);
			this.panelButtons.Controls.Add(this.buttonOK);
			resources.ApplyResources(this.panelButtons, "panelButtons");
			this.panelButtons.Name = "panelButtons";
			// 
			// buttonSave
			// 
			resources.ApplyResources(this.buttonSave, "buttonSave");
			this.buttonSave.CausesValidation = false;
			this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			// 
			// listBoxMessages
			// 
			resources.ApplyResources(this.listBoxMessages, "listBoxMessages");
			this.listBoxMessages.Name = "listBoxMessages";
			// 
			// WizardError
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.listBoxMessages);
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.labelSource);
			this.Controls.Add(this.labelStep);
			this.Controls.Add(this.labelWizard);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.panelTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "WizardError";
			this.Tag = "Wizard Information";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The label's current text serves as a format template. Example: "Step: {0}" with "Models"
		/// becomes "Step: Models". A null value hides the label instead. Because the result
		/// overwrites the template, each label is filled only once per dialog instance.
		/// </summary>
		private void UpdateLabel(Label label, string text)
		{
			if (text != null)
			{
				label.Visible = true;
				StringBuilder sb = new StringBuilder();
				label.Text = sb.AppendFormat(label.Text, text).ToString();
			}
			else
			{
				label.Visible = false;
			}
		}

		public void ShowError(string wizard, Step step, string source, string message, object[] messages)
		{
			this.messages = messages;
			UpdateLabel(labelWizard, wizard);
			// A missing step hides the step label, because null is passed instead of a caption.
			UpdateLabel(labelStep, step == null ? null : step.Caption);
			UpdateLabel(labelSource, source);
			UpdateLabel(labelMessage, message);
			listBoxMessages.Items.AddRange(messages);
			// Selects the last message, which scrolls it into view. With no messages the index is
			// -1, meaning no selection.
			listBoxMessages.SelectedIndex = listBoxMessages.Items.Count - 1;
			ShowDialog();
		}

		/// <summary>
		/// buttonSave has DialogResult OK, so the dialog closes after this handler whether or not a
		/// file was saved.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			if (DialogResult.OK == saveFileDialog.ShowDialog())
			{
				// The append flag is false, so an existing file is overwritten.
				System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFileDialog.FileName, false);
				foreach (object message in messages)
				{
					sw.WriteLine(message.ToString());
				}
				sw.Close();
			}
		}
	}
}
