/*
 * Adds an output-file field with a browse link to the inherited work-execution window and runs the
 * item's ExecuteConvertToFormat with both paths joined into one quoted argument string. The window
 * title loaded at construction is kept as a format template, and each OnSelectItem rebuilds the
 * title from it with the selected item's Name. OnAction clears the trace, calls the conversion
 * under a wait cursor, hands the status to DisplayTrace and then defers to the base action.
 */
namespace fenvatec.ActionWindow
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using fenvatec.Controls;
    using MibeVio.Types;
    using MibeVio.FMTAPI;
    using MibeVio.Environment;

    public class frmActionWindowFMTAPIExecuteWorkConversion : frmActionWindowFMTAPIExecuteWork
    {
        protected System.Windows.Forms.Panel panelFileOut;
        protected System.Windows.Forms.LinkLabel linkFileOut;
        protected fenvatec.Controls.TextBoxMandatory textBoxFileOut;
        protected System.Windows.Forms.Label labelFileOut;
        /// <summary>
        /// InitializeComponent sets CheckFileExists to false on this dialog, so a file name that
        /// does not exist yet can be picked as the output.
        /// </summary>
        protected System.Windows.Forms.OpenFileDialog openFileDialogFileOut;
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        protected System.ComponentModel.IContainer components = null;

        public frmActionWindowFMTAPIExecuteWorkConversion()
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Forms
            //
            InitializeComponent();

            // Captured after InitializeComponent loads the title and before any item is selected;
            // OnSelectItem overwrites Text, so formatting from Text itself would lose the template
            // after the first selection.
            confirmationFormat = this.Text;
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		#region Code généré par le Concepteur Windows Forms
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkConversion));
            this.panelFileOut = new System.Windows.Forms.Panel();
            this.linkFileOut = new System.Windows.Forms.LinkLabel();
            this.textBoxFileOut = new fenvatec.Controls.TextBoxMandatory();
            this.labelFileOut = new System.Windows.Forms.Label();
            this.openFileDialogFileOut = new System.Windows.Forms.OpenFileDialog();
            this.panelTrace.SuspendLayout();
            this.panelFileIn.SuspendLayout();
            this.clientSpace.SuspendLayout();
            this.panelFileOut.SuspendLayout();
            this.SuspendLayout();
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
            // labelFile
            // 
            resources.ApplyResources(this.labelFile, "labelFile");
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
            this.clientSpace.Controls.Add(this.panelFileOut);
            resources.ApplyResources(this.clientSpace, "clientSpace");
            // 
            // panelFileOut
            // 
            resources.ApplyResources(this.panelFileOut, "panelFileOut");
            this.panelFileOut.Controls.Add(this.linkFileOut);
            this.panelFileOut.Controls.Add(this.textBoxFileOut);
            this.panelFileOut.Controls.Add(this.labelFileOut);
            this.panelFileOut.Name = "panelFileOut";
            // 
            // linkFileOut
            // 
            this.linkFileOut.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkFileOut.DisabledLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.linkFileOut, "linkFileOut");
            this.linkFileOut.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkFileOut.LinkColor = System.Drawing.Color.Black;
            this.linkFileOut.Name = "linkFileOut";
            this.linkFileOut.TabStop = true;
            this.linkFileOut.VisitedLinkColor = System.Drawing.Color.Black;
            this.linkFileOut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFileOut_LinkClicked);
            // 
            // textBoxFileOut
            // 
            resources.ApplyResources(this.textBoxFileOut, "textBoxFileOut");
            this.textBoxFileOut.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFileOut.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxFileOut.MaxLength = 0;
            this.textBoxFileOut.Name = "textBoxFileOut";
            this.textBoxFileOut.PasswordChar = '\0';
            this.textBoxFileOut.Regex = null;
            // 
            // labelFileOut
            // 
            resources.ApplyResources(this.labelFileOut, "labelFileOut");
            this.labelFileOut.Name = "labelFileOut";
            // 
            // openFileDialogFileOut
            // 
            this.openFileDialogFileOut.CheckFileExists = false;
            // 
            // frmActionWindowFMTAPIExecuteWorkConversion
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowFMTAPIExecuteWorkConversion";
            this.panelTrace.ResumeLayout(false);
            this.panelFileIn.ResumeLayout(false);
            this.clientSpace.ResumeLayout(false);
            this.panelFileOut.ResumeLayout(false);
            this.panelFileOut.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// Redefinition of base form function
        /// </summary>
        protected override void OnSelectItem(IBLEItem currentItem)
        {
            base.OnSelectItem(currentItem);

            BLEItemFMTAPIWork apiFMT = (BLEItemFMTAPIWork)currentItem;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // For example, a template "Convert {0}" and Name "Orders" give the title "Convert
            // Orders"; a template with no placeholder leaves the title unchanged.
            builder.AppendFormat(confirmationFormat, apiFMT.Name);
            this.Text = builder.ToString();
        }

        /// <summary>
        /// get all parameters
        /// </summary>
        protected virtual string GetParameters()
        {
            // Each path is wrapped in double quotes and the two are separated by one space, so
            // input a b.txt and output out.txt give "a b.txt" "out.txt". The method is virtual so
            // subclasses can change the arguments.
            return ("\"" + textBoxFile.Text + "\" " +
                        "\"" + textBoxFileOut.Text + "\"");
        }

        /// <summary>
        /// Action for display summary or error
        /// </summary>
        protected override bool OnAction(IBLEItem item)
        {
            textBoxTrace.Clear();

            BLEItemFMTAPIWork apiFMT = (BLEItemFMTAPIWork)item;

            this.Cursor = Cursors.WaitCursor;
            try
            {
            // The whole parameter string goes as a single argument, so an override of
            // GetParameters changes what is sent here.
            long status = apiFMT.ExecuteConvertToFormat(GetParameters());

            DisplayTrace(apiFMT, status);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }

            return base.OnAction(item);
        }

        /// <summary>
        /// Opens the dialog on the current output path and copies the chosen name back only on OK;
        /// Cancel leaves the text box unchanged.
        /// </summary>
        private void linkFileOut_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            openFileDialogFileOut.FileName = textBoxFileOut.Text;

            if (DialogResult.OK == openFileDialogFileOut.ShowDialog())
            {
                textBoxFileOut.Text = openFileDialogFileOut.FileName;
            }
        }
    }
}
