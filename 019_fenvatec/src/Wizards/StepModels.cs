/*
 * Shows one of five panels according to the exact runtime type of the assigned ModelOperation, or
 * the invalid panel when it is null, and fills that panel each time the step is entered. Each
 * panel's Tag holds a ModelOperationPropertiesUI subclass. The ModelOperation setter picks the
 * visible panel and records its handler, and OnEnter and Refresh then delegate to that handler.
 * The handlers write into this step's private controls through their parent reference, using label
 * templates captured once in the constructor. The caller reads the result back through ProductData
 * and IsUserAuthorizedToProceed, so ModelOperation, and Product for the invalid case, must be set
 * before the step is entered or queried.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using fenvatec.Controls;
using MibeVio.Database;
using MibeVio.Log;

namespace fenvatec.Wizards
{
	/// <summary>
	/// UI for step 'Models'.
	/// </summary>
	public class StepModels : Step
	{
		#region Subclasses
		/// <summary>
		/// A UI for one type of ModelOperation.
		/// </summary> 
		public abstract class ModelOperationPropertiesUI
		{
            /// <summary>
            /// Base class constructor.
            /// </summary>
            /// <param name="parent">The owner parent of the object.</param>
            public ModelOperationPropertiesUI(StepModels parent)
            {
                // Nested classes can reach the outer class's private members, so keeping the
                // owning step here lets each handler fill that step's labels, lists and text boxes
                // directly.
                this.parent = parent;
            }

            /// <summary>
            /// Update the UI.
            /// </summary>
            public abstract void OnEnter();
            /// <summary>
            /// Shared by all handlers; every handler of one step points at the same owner.
            /// </summary>
            protected StepModels parent;

            /// <summary>
            /// ModelOperation subclass accepted by this object.
            /// </summary>
            public virtual Type ModelOperationType
            {
                get
                {
                    // The setter compares this value with the operation's type, and a null here
                    // matches only when the assigned ModelOperation itself is null.
                    return null;
                }
            }

            /// <summary>
            /// Indicates whether the current user has the required authorizations to proceed.
            /// </summary>
            public virtual bool IsUserAuthorizedToProceed
            {
                get
                {
                    // By default entering the step needs no confirmation; only the update handler
                    // overrides this.
                    return true;
                }
            }
        }    // ModelOperationPropertiesUI

		/// <summary>
		/// A UI for a ModelOperationNone.
		/// </summary>
        public class ModelOperationPropertiesNoneUI : ModelOperationPropertiesUI
        {
            public ModelOperationPropertiesNoneUI(StepModels parent)
                : base(parent)
            {
            }

            public override Type ModelOperationType
            {
                get
                {
                    return typeof(ModelOperationNone);
                }
            }

            public override void OnEnter()
            {
                StringBuilder description = new StringBuilder();
                // The template captured from the designer text gets the operation's version as {0}
                // and the product's friendly name as {1}.
                description.AppendFormat(parent.labelNoOperationFormat, parent.modelOperation.Version, parent.modelOperation.Product.FriendlyName);
                parent.labelNoOperation.Text = description.ToString();

                // Show product data.
                parent.ShowProductData(parent.modelOperation);
                // Re-checking the box on every entry also fires CheckedChanged, which re-enables
                // the product-data list if the user had unchecked it earlier.
                parent.checkBoxImportProductData.Checked = true;

                // Disable the 'create target folder' text box.
                parent.textBoxMandatoryManualCreationTargetFolder.Enable(false);
            }
        }

		/// <summary>
		/// A UI for a ModelOperationCreation.
		/// </summary>
        public class ModelOperationCreationPropertiesUI : ModelOperationPropertiesUI
        {
            public ModelOperationCreationPropertiesUI(StepModels parent)
                : base(parent)
            {
            }

            public override Type ModelOperationType
            {
                get
                {
                    return typeof(ModelOperationCreation);
                }
            }

            public override void OnEnter()
            {
                StringBuilder description = new StringBuilder();
                description.AppendFormat(parent.labelModelCreationFormat, parent.modelOperation.Version, parent.modelOperation.Product.FriendlyName);
                parent.labelModelCreation.Text = description.ToString();

                // Show scripts.
                parent.ShowScripts(parent.listViewScriptsCreation);

                // Show product data.
                parent.ShowProductData(parent.modelOperation);

                // Disable the 'create target folder' text box.
                parent.textBoxMandatoryManualCreationTargetFolder.Enable(false);
            }
        }

		/// <summary>
		/// A UI for a ModelOperationManualCreation.
		/// </summary>
        public class ModelOperationManualCreationPropertiesUI : ModelOperationPropertiesUI
        {
            public ModelOperationManualCreationPropertiesUI(StepModels parent)
                : base(parent)
            {
            }

            public override Type ModelOperationType
            {
                get
                {
                    return typeof(ModelOperationManualCreation);
                }
            }

            public override void OnEnter()
            {
                StringBuilder description = new StringBuilder();
                description.AppendFormat(parent.labelModelManualCreationFormat, parent.modelOperation.Version, parent.modelOperation.Product.FriendlyName);
                parent.labelModelManualCreation.Text = description.ToString();

                // Show product data.
                parent.ShowProductData(parent.modelOperation);

                // Enable the 'create target folder' text box.
                parent.textBoxMandatoryManualCreationTargetFolder.Enable(true);
                // The box is refilled from the static BLEDatabase.PackagePath, which the folder
                // link also writes, so the box and the path start each visit in agreement.
                parent.textBoxMandatoryManualCreationTargetFolder.Text = BLEDatabase.PackagePath;
            }
        }

		/// <summary>
		/// A UI for a ModelOperationUpdate.
		/// </summary>
        public class ModelOperationUpdatePropertiesUI : ModelOperationPropertiesUI
        {
            public ModelOperationUpdatePropertiesUI(StepModels parent)
                : base(parent)
            {
            }

            public override Type ModelOperationType
            {
                get
                {
                    return typeof(ModelOperationUpdate);
                }
            }

            public override void OnEnter()
            {
                StringBuilder description = new StringBuilder();
                // Unlike the other templates, the arguments here are the product's friendly name
                // as {0}, the current version as {1} and the target version as {2}.
                description.AppendFormat(parent.labelModelUpdateFormat, parent.modelOperation.Product.FriendlyName, parent.modelOperation.CurrentVersion, parent.modelOperation.Version);
                parent.labelModelUpdate.Text = description.ToString();

                // Show scripts.
                parent.ShowScripts(parent.listViewScriptsUpdate);

                // Show product data.
                parent.ShowProductData(parent.modelOperation);

                // Disable the 'create target folder' text box.
                parent.textBoxMandatoryManualCreationTargetFolder.Enable(false);

                // Warning message.
                parent.textBoxMandatoryUpdateWarningAnswer.Text = "";
                // Clearing the answer and focusing the box means the confirmation must be typed
                // again on every entry, including after Refresh.
                parent.textBoxMandatoryUpdateWarningAnswer.SelectControl();
            }

            /// <summary>
            /// Indicates whether the current user has the required authorizations to proceed.
            /// </summary>
            public override bool IsUserAuthorizedToProceed
            {
                get
                {
                    bool bACCEPT = true;

                    // The answer is trimmed and lower-cased, so "  YES " becomes "yes".
                    string sANSWER = parent.textBoxMandatoryUpdateWarningAnswer.Text.Trim().ToLower();
                    ResourceManager res = new ResourceManager();
                    string sYES = res.GetString("yes").ToLower();
                    // Accepts either the localized word from the "yes" resource or the literal
                    // English "yes". For example, "y" fails both and clears the box, so the user
                    // must retype the word.
                    if ((sANSWER != sYES) && (sANSWER != "yes"))
                    {
                        parent.textBoxMandatoryUpdateWarningAnswer.Text = "";
                        bACCEPT = false;
                    }

                    return bACCEPT;
                }
            }
        }

		/// <summary>
		/// A UI for a Invalid model.
		/// </summary>
        public class ModelOperationPropertiesInvalidUI : ModelOperationPropertiesUI
        {
            public ModelOperationPropertiesInvalidUI(StepModels parent)
                : base(parent)
            {
            }

            public override Type ModelOperationType
            {
                get
                {
                    // Null makes this the panel the setter shows when ModelOperation is set to
                    // null.
                    return null;
                }
            }

            public override void OnEnter()
            {
                StringBuilder description = new StringBuilder();
                // The product comes from the step's Product property rather than from
                // modelOperation, because this panel is shown only when modelOperation is null.
                description.AppendFormat(parent.labelModelInvalidFormat, parent.Product.FriendlyName);
                parent.labelModelInvalid.Text = description.ToString();

                // No product data available.
                parent.listBoxProductData.Items.Clear();
                parent.panelProductData.Visible = false;

                // Disable the 'create target folder' text box.
                parent.textBoxMandatoryManualCreationTargetFolder.Enable(false);
            }
        }
		#endregion


		#region Members
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Format of the label indicating that the model will be created.
        /// </summary>
        private string labelModelCreationFormat;
        /// <summary>
        /// Format of the label indicating that the model will be manually created.
        /// </summary>
        private string labelModelManualCreationFormat;
        /// <summary>
        /// Format of the label indicating that the model will be updated.
        /// </summary>
        private string labelModelUpdateFormat;
        /// <summary>
        /// Format of the label indicating that no operation will be done.
        /// </summary>
        private string labelNoOperationFormat;
        /// <summary>
        /// Format of the label indicating that model invalid.
        /// </summary>
        private string labelModelInvalidFormat;

        // Controls.
        private System.Windows.Forms.Panel panelModelOperation;
        private System.Windows.Forms.Label labelModelCreation;
        private System.Windows.Forms.Label labelScriptsCreation;
        private System.Windows.Forms.ListView listViewScriptsCreation;
        private System.Windows.Forms.Label labelModelUpdate;
        private System.Windows.Forms.Label labelNoOperation;
        private System.Windows.Forms.ListView listViewScriptsUpdate;
        private System.Windows.Forms.Label labelScriptsUpdate;
 		private Panel panelModelOperationCreation;
        private Panel panelModelOperationManualCreation;
		private Panel panelModelOperationUpdate;
        /// <summary>
        /// The current operation; it is null when the model is invalid, and its runtime type
        /// selects the visible panel.
        /// </summary>
        private ModelOperation modelOperation;
        private Panel panelProductData;
        private Panel panelModelOperationNone;
        private ListBox listBoxProductData;
        private CheckBox checkBoxImportProductData;
        private Panel panelModelOperationInvalid;
        private Label labelModelInvalid;
		/// <summary>
		/// The handler of the panel last made visible by the ModelOperation setter; it stays null
		/// until that setter first shows a panel.
		/// </summary>
		private ModelOperationPropertiesUI modelOperationPropertiesUI;
		private Label labelScriptsManualCreation;
		private Label labelModelManualCreation;
		private Panel panelManualCreationTargetFolder;
		private TextBoxMandatory textBoxMandatoryManualCreationTargetFolder;
		protected LinkLabel	linkManualCreationTargetFolder;
		private FolderBrowserDialog folderBrowserDialog;
		private Label labelUpdateWarning;
		private Panel panelUpdateWarning;
		private Label labelUpdateWarning2;
		private TextBoxMandatory textBoxMandatoryUpdateWarningAnswer;
        /// <summary>
        /// Read only by the invalid handler, to name the product in its label.
        /// </summary>
        private Product product;
		private BLEItemDataLink datalink;
		#endregion


		#region Constructor and base class overrides
        public StepModels()
		{
			// This call is required by the Win Form Designer.
			InitializeComponent();

			// The templates are copied before any handler overwrites the label text. Without them,
			// a second entry would format an already filled string instead of the template.
			labelModelCreationFormat = labelModelCreation.Text;
            labelModelUpdateFormat = labelModelUpdate.Text;
			labelNoOperationFormat = labelNoOperation.Text;
			labelModelInvalidFormat = labelModelInvalid.Text;
			labelModelManualCreationFormat = labelModelManualCreation.Text; 

            // The setter casts each child's Tag to ModelOperationPropertiesUI, so every panel
            // inside panelModelOperation must carry one of these handlers.
            panelModelOperationCreation.Tag = new ModelOperationCreationPropertiesUI(this);
 			panelModelOperationManualCreation.Tag = new ModelOperationManualCreationPropertiesUI(this);
            panelModelOperationUpdate.Tag = new ModelOperationUpdatePropertiesUI(this);
            panelModelOperationNone.Tag = new ModelOperationPropertiesNoneUI(this);
            panelModelOperationInvalid.Tag = new ModelOperationPropertiesInvalidUI(this);

			// Mask all panels.
			foreach (Control panel in panelModelOperation.Controls)
			{
				// All panels start hidden until the ModelOperation setter chooses one.
				panel.Visible = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepModels));
			this.panelModelOperation = new System.Windows.Forms.Panel();
			this.panelModelOperationUpdate = new System.Windows.Forms.Panel();
			this.listViewScriptsUpdate = new System.Windows.Forms.ListView();
			this.labelScriptsUpdate = new System.Windows.Forms.Label();
			this.panelUpdateWarning = new System.Windows.Forms.Panel();
			this.textBoxMandatoryUpdateWarningAnswer = new fenvatec.Controls.TextBoxMandatory();
			this.labelUpdateWarning2 = new System.Windows.Forms.Label();
			this.labelUpdateWarning = new System.Windows.Forms.Label();
			this.labelModelUpdate = new System.Windows.Forms.Label();
			this.panelModelOperationManualCreation = new System.Windows.Forms.Panel();
			this.panelManualCreationTargetFolder = new System.Windows.Forms.Panel();
			this.linkManualCreationTargetFolder = new System.Windows.Forms.LinkLabel();
			this.textBoxMandatoryManualCreationTargetFolder = new fenvatec.Controls.TextBoxMandatory();
			this.labelScriptsManualCreation = new System.Windows.Forms.Label();
			this.labelModelManualCreation = new System.Windows.Forms.Label();
			this.panelModelOperationCreation = new System.Windows.Forms.Panel();
			this.listViewScriptsCreation = new System.Windows.Forms.ListView();
			this.labelScriptsCreation = new System.Windows.Forms.Label();
			this.labelModelCreation = new System.Windows.Forms.Label();
			this.panelModelOperationInvalid = new System.Windows.Forms.Panel();
			this.labelModelInvalid = new System.Windows.Forms.Label();
			this.panelModelOperationNone = new System.Windows.Forms.Panel();
			this.labelNoOperation = new System.Windows.Forms.Label();
			this.panelProductData = new System.Windows.Forms.Panel();
			this.listBoxProductData = new System.Windows.Forms.ListBox();
			this.checkBoxImportProductData = new System.Windows.Forms.CheckBox();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.panelModelOperation.SuspendLayout();
			this.panelModelOperationUpdate.SuspendLayout();
			this.panelUpdateWarning.SuspendLayout();
			this.panelModelOperationManualCreation.SuspendLayout();
			this.panelManualCreationTargetFolder.SuspendLayout();
			this.panelModelOperationCreation.SuspendLayout();
			this.panelModelOperationInvalid.SuspendLayout();
			this.panelModelOperationNone.SuspendLayout();
			this.panelProductData.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelModelOperation
			// 
			this.panelModelOperation.Controls.Add(this.panelModelOperationUpdate);
			this.panelModelOperation.Controls.Add(this.panelModelOperationManualCreation);
			this.panelModelOperation.Controls.Add(this.panelModelOperationInvalid);
			this.panelModelOperation.Controls.Add(this.panelModelOperationNone);
			this.panelModelOperation.Controls.Add(this.panelModelOperationCreation);
			resources.ApplyResources(this.panelModelOperation, "panelModelOperation");
			this.panelModelOperation.Name = "panelModelOperation";
			// 
			// panelModelOperationUpdate
			// 
			this.panelModelOperationUpdate.Controls.Add(this.listViewScriptsUpdate);
			this.panelModelOperationUpdate.Controls.Add(this.labelScriptsUpdate);
			this.panelModelOperationUpdate.Controls.Add(this.panelUpdateWarning);
			this.panelModelOperationUpdate.Controls.Add(this.labelUpdateWarning);
			this.panelModelOperationUpdate.Controls.Add(this.labelModelUpdate);
			resources.ApplyResources(this.panelModelOperationUpdate, "panelModelOperationUpdate");
			this.panelModelOperationUpdate.Name = "panelModelOperationUpdate";
			// 
			// listViewScriptsUpdate
			// 
			resources.ApplyResources(this.listViewScriptsUpdate, "listViewScriptsUpdate");
			this.listViewScriptsUpdate.FullRowSelect = true;
			this.listViewScriptsUpdate.MultiSelect = false;
			this.listViewScriptsUpdate.Name = "listViewScriptsUpdate";
			this.listViewScriptsUpdate.UseCompatibleStateImageBehavior = false;
			this.listViewScriptsUpdate.View = System.Windows.Forms.View.List;
			// 
			// labelScriptsUpdate
			// 
			resources.ApplyResources(this.labelScriptsUpdate, "labelScriptsUpdate");
			this.labelScriptsUpdate.Name = "labelScriptsUpdate";
			// 
			// panelUpdateWarning
			// 
			this.panelUpdateWarning.Controls.Add(this.textBoxMandatoryUpdateWarningAnswer);
			this.panelUpdateWarning.Controls.Add(this.labelUpdateWarning2);
			resources.ApplyResources(this.panelUpdateWarning, "panelUpdateWarning");
			this.panelUpdateWarning.Name = "panelUpdateWarning";
			// 
			// textBoxMandatoryUpdateWarningAnswer
			// 
			this.textBoxMandatoryUpdateWarningAnswer.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryUpdateWarningAnswer.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryUpdateWarningAnswer, "textBoxMandatoryUpdateWarningAnswer");
			this.textBoxMandatoryUpdateWarningAnswer.MaxLength = 0;
			this.textBoxMandatoryUpdateWarningAnswer.Name = "textBoxMandatoryUpdateWarningAnswer";
			this.textBoxMandatoryUpdateWarningAnswer.PasswordChar = '\0';
			this.textBoxMandatoryUpdateWarningAnswer.Regex = null;
			// 
			// labelUpdateWarning2
			// 
			resources.ApplyResources(this.labelUpdateWarning2, "labelUpdateWarning2");
			this.labelUpdateWarning2.ForeColor = System.Drawing.Color.Red;
			this.labelUpdateWarning2.Name = "labelUpdateWarning2";
			// 
			// labelUpdateWarning
			// 
			resources.ApplyResources(this.labelUpdateWarning, "labelUpdateWarning");
			this.labelUpdateWarning.ForeColor = System.Drawing.Color.Red;
			this.labelUpdateWarning.Name = "labelUpdateWarning";
			// 
			// labelModelUpdate
			// 
			resources.ApplyResources(this.labelModelUpdate, "labelModelUpdate");
			this.labelModelUpdate.Name = "labelModelUpdate";
			// 
			// panelModelOperationManualCreation
			// 
			this.panelModelOperationManualCreation.Controls.Add(this.panelManualCreationTargetFolder);
			this.panelModelOperationManualCreation.Controls.Add(this.labelScriptsManualCreation);
			this.panelModelOperationManualCreation.Controls.Add(this.labelModelManualCreation);
			resources.ApplyResources(this.panelModelOperationManualCreation, "panelModelOperationManualCreation");
			this.panelModelOperationManualCreation.Name = "panelModelOperationManualCreation";
			// 
			// panelManualCreationTargetFolder
			// 
			this.panelManualCreationTargetFolder.Controls.Add(this.linkManualCreationTargetFolder);
			this.panelManualCreationTargetFolder.Controls.Add(this.textBoxMandatoryManualCreationTargetFolder);
			resources.ApplyResources(this.panelManualCreationTargetFolder, "panelManualCreationTargetFolder");
			this.panelManualCreationTargetFolder.Name = "panelManualCreationTargetFolder";
			// 
			// linkManualCreationTargetFolder
			// 
			this.linkManualCreationTargetFolder.ActiveLinkColor = System.Drawing.Color.Black;
			this.linkManualCreationTargetFolder.DisabledLinkColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.linkManualCreationTargetFolder, "linkManualCreationTargetFolder");
			this.linkManualCreationTargetFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkManualCreationTargetFolder.LinkColor = System.Drawing.Color.Black;
			this.linkManualCreationTargetFolder.Name = "linkManualCreationTargetFolder";
			this.linkManualCreationTargetFolder.TabStop = true;
			this.linkManualCreationTargetFolder.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkManualCreationTargetFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkManualCreationTargetFolder_LinkClicked);
			// 
			// textBoxMandatoryManualCreationTargetFolder
			// 
			this.textBoxMandatoryManualCreationTargetFolder.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryManualCreationTargetFolder.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryManualCreationTargetFolder, "textBoxMandatoryManualCreationTargetFolder");
			this.textBoxMandatoryManualCreationTargetFolder.MaxLength = 0;
			this.textBoxMandatoryManualCreationTargetFolder.Name = "textBoxMandatoryManualCreationTargetFolder";
			this.textBoxMandatoryManualCreationTargetFolder.PasswordChar = '\0';
			this.textBoxMandatoryManualCreationTargetFolder.Regex = null;
			// 
			// labelScriptsManualCreation
			// 
			resources.ApplyResources(this.labelScriptsManualCreation, "labelScriptsManualCreation");
			this.labelScriptsManualCreation.Name = "labelScriptsManualCreation";
			// 
			// labelModelManualCreation
			// 
			resources.ApplyResources(this.labelModelManualCreation, "labelModelManualCreation");
			this.labelModelManualCreation.Name = "labelModelManualCreation";
			// 
			// panelModelOperationCreation
			// 
			this.panelModelOperationCreation.Controls.Add(this.listViewScriptsCreation);
			this.panelModelOperationCreation.Controls.Add(this.labelScriptsCreation);
			this.panelModelOperationCreation.Controls.Add(this.labelModelCreation);
			resources.ApplyResources(this.panelModelOperationCreation, "panelModelOperationCreation");
			this.panelModelOperationCreation.Name = "panelModelOperationCreation";
			// 
			// listViewScriptsCreation
			// 
			resources.ApplyResources(this.listViewScriptsCreation, "listViewScriptsCreation");
			this.listViewScriptsCreation.Name = "listViewScriptsCreation";
			this.listViewScriptsCreation.UseCompatibleStateImageBehavior = false;
			this.listViewScriptsCreation.View = System.Windows.Forms.View.List;
			// 
			// labelScriptsCreation
			// 
			resources.ApplyResources(this.labelScriptsCreation, "labelScriptsCreation");
			this.labelScriptsCreation.Name = "labelScriptsCreation";
			// 
			// labelModelCreation
			// 
			resources.ApplyResources(this.labelModelCreation, "labelModelCreation");
			this.labelModelCreation.Name = "labelModelCreation";
			// 
			// panelModelOperationInvalid
			// 
			this.panelModelOperationInvalid.Controls.Add(this.labelModelInvalid);
			resources.ApplyResources(this.panelModelOperationInvalid, "panelModelOperationInvalid");
			this.panelModelOperationInvalid.Name = "panelModelOperationInvalid";
			// 
			// labelModelInvalid
			// 
			resources.ApplyResources(this.labelModelInvalid, "labelModelInvalid");
			this.labelModelInvalid.Name = "labelModelInvalid";
			// 
			// panelModelOperationNone
			// 
			this.panelModelOperationNone.Controls.Add(this.labelNoOperation);
			resources.ApplyResources(this.panelModelOperationNone, "panelModelOperationNone");
			this.panelModelOperationNone.Name = "panelModelOperationNone";
			// 
			// labelNoOperation
			// 
			resources.ApplyResources(this.labelNoOperation, "labelNoOperation");
			this.labelNoOperation.Name = "labelNoOperation";
			// 
			// panelProductData
			// 
			this.panelProductData.Controls.Add(this.listBoxProductData);
			this.panelProductData.Controls.Add(this.checkBoxImportProductData);
			resources.ApplyResources(this.panelProductData, "panelProductData");
			this.panelProductData.Name = "panelProductData";
			// 
			// listBoxProductData
			// 
			resources.ApplyResources(this.listBoxProductData, "listBoxProductData");
			this.listBoxProductData.Name = "listBoxProductData";
			// 
			// checkBoxImportProductData
			// 
			this.checkBoxImportProductData.Checked = true;
			this.checkBoxImportProductData.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.checkBoxImportProductData, "checkBoxImportProductData");
			this.checkBoxImportProductData.Name = "checkBoxImportProductData";
			this.checkBoxImportProductData.CheckedChanged += new System.EventHandler(this.checkBoxImportProductData_CheckedChanged);
			// 
			// StepModels
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panelProductData);
			this.Controls.Add(this.panelModelOperation);
			this.Name = "StepModels";
			this.panelModelOperation.ResumeLayout(false);
			this.panelModelOperationUpdate.ResumeLayout(false);
			this.panelUpdateWarning.ResumeLayout(false);
			this.panelModelOperationManualCreation.ResumeLayout(false);
			this.panelManualCreationTargetFolder.ResumeLayout(false);
			this.panelModelOperationCreation.ResumeLayout(false);
			this.panelModelOperationInvalid.ResumeLayout(false);
			this.panelModelOperationNone.ResumeLayout(false);
			this.panelProductData.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		#region Member fonctions

        /// <summary>
        /// The factory's scripts are listed first and the operation's own scripts after them, and a
        /// null array from either source is skipped. A script that already ran gets the localized
        /// "was executed" text in parentheses after its file name.
        /// </summary>
        private void ShowScripts(ListView listView)
        {
            // Clearing first keeps repeated entries from duplicating the list.
            listView.Items.Clear();
            ResourceManager res = new ResourceManager();
            string sWASEXECUTED = res.GetString("StepModels.WasExecuted");
            Script[] scripts;

            // Scripts provided by DatabaseFactory.
            scripts = modelOperation.DatabaseFactory.GetScriptsToExecuteByFactory(modelOperation);
            if (scripts != null)
            {
                foreach (Script script in scripts)
                {
                    listView.Items.Add(script.FileName + (script.WasExecuted ? " (" + sWASEXECUTED + ")" : ""));
                }
            }

            // Scripts provided for this ModelOperation.
            scripts = modelOperation.ScriptsToExecute;
            if (scripts != null)
            {
                foreach (Script script in scripts)
                {
                    listView.Items.Add(script.FileName + (script.WasExecuted ? " (" + sWASEXECUTED + ")" : ""));
                }
            }
        }

        /// <summary>
        /// Reads the data from the operation passed in, not from the field. The panel is shown only
        /// when that operation offers at least one ProductData.
        /// </summary>
        public void ShowProductData(ModelOperation modelOperation)
        {
            // The list is emptied even when the panel ends up hidden, so a hidden panel never
            // holds stale entries.
            listBoxProductData.Items.Clear();
            panelProductData.Visible = modelOperation.AvailableProductData != null && modelOperation.AvailableProductData.Length > 0;
            if (panelProductData.Visible)
            {
                foreach (ProductData productData in modelOperation.AvailableProductData)
                {
                    listBoxProductData.Items.Add(productData);
                }
                // Selecting the first entry means ProductData returns a value as soon as the
                // import box is checked.
                listBoxProductData.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Update the UI when this step becomes active.
        /// </summary>
        protected override void OnEnter()
        {
			// Before ModelOperation has shown a panel there is no handler, and entering the step
			// changes nothing.
			if (modelOperationPropertiesUI != null)
			{
				modelOperationPropertiesUI.OnEnter();
			}
        }

        /// <summary>
        /// Accesses to the ModelOperation.
        /// </summary>
        public ModelOperation ModelOperation
        {
            get
            {
                return modelOperation;
            }
            set
            {
                // The field is stored before the loop, because the handlers read
                // parent.modelOperation when the step is entered.
                modelOperation = value;

                foreach (Control panel in panelModelOperation.Controls)
                {
                    ModelOperationPropertiesUI modelOperationPropertiesUI = (ModelOperationPropertiesUI)panel.Tag;
                    if (modelOperation != null)
                    {
                        // GetType().Equals requires an exact type match, so a subclass of one of
                        // the handled operation types matches no panel.
                        panel.Visible = modelOperation.GetType().Equals(modelOperationPropertiesUI.ModelOperationType);
                    }
                    else // modelOperation can be null.
                    {
                        panel.Visible = modelOperationPropertiesUI.ModelOperationType == null;
                    }
                    if (panel.Visible)
                    {
					    // Only a panel that ends up visible replaces the recorded handler.
					    this.modelOperationPropertiesUI = modelOperationPropertiesUI;
                    }
                }
            }
		}

		/// <summary>
		/// Gets a value that determines whether something is included in the current transaction.
		/// </summary>
		public bool Transaction
		{
			get
			{
				// Always true; the step always reports that it takes part in the transaction.
				return true;
			}
		}

		/// <summary>
		/// Accesses to the current ProductData.
		/// </summary>
        public ProductData ProductData
        {
            get
            {
                // Returns null when the import box is unchecked, and also when the list is empty,
                // because SelectedItem is then null.
                if (checkBoxImportProductData.Checked)
                {
                    return (ProductData)listBoxProductData.SelectedItem;
                }
                return null;
            }
        }

        private void checkBoxImportProductData_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the list while the box is unchecked shows that the choice will not be
            // imported.
            listBoxProductData.Enabled = checkBoxImportProductData.Checked;
        }

		private void linkManualCreationTargetFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The dialog opens on the folder currently in the box.
			folderBrowserDialog.SelectedPath = textBoxMandatoryManualCreationTargetFolder.Text;
			if (DialogResult.OK == folderBrowserDialog.ShowDialog())
			{
				// Parameter for the manual creation.
				BLEDatabase.PackagePath = folderBrowserDialog.SelectedPath;
				// The static path is written first and then mirrored into the box; cancelling the
				// dialog leaves both unchanged.
				textBoxMandatoryManualCreationTargetFolder.Text = BLEDatabase.PackagePath;
			}
		}

		public BLEItemDataLink DataLink
		{
			set
			{
				datalink = value;
			}
			get
			{
				return datalink;
			}
		}

		public Product Product
		{
			set
			{
				product = value;
			}
			get
			{
				return product;
			}
		}

		#region BackOffice only functions
		public void Refresh()
		{
			// Runs the current handler again, which refills the page and, for an update, clears
			// the typed confirmation.
			OnEnter();
		}

		/// <summary>
		/// Indicates whether the current user has the required authorizations to proceed.
		/// </summary>
		public bool IsUserAuthorizedToProceed
		{
			get
			{
				// Delegates to the handler of the visible panel, so ModelOperation must already
				// have shown a panel; the update handler may clear its answer box while answering.
				return modelOperationPropertiesUI.IsUserAuthorizedToProceed;
			}
		}
		#endregion
		#endregion
    }
}
