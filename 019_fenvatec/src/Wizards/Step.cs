using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using fenvatec.Controls;
using log4net;

namespace fenvatec.Wizards
{
    /// <summary>
    /// A wizard step.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class Step : System.Windows.Forms.UserControl
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        // Manages the position of the current step.
        private int position = 1;
        
        // Has the step been validated?
        bool isValid = false;
        
        // The parent Wizard.
        protected Wizard wizard;
        // The previous step.
        private Step previousStep;
        // The next step.
        private Step nextStep;
        // The custom text.
        private String text;

        /// <summary>
        /// Occurs when the Execute method is called.
        /// </summary>
        public event OnExecutionHandler OnExecution;
        /// <summary>
        /// Occurs when the step is to be validated when leaving.
        /// </summary>
        public event OnValidateHandler OnValidate;

        public Step()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Step));
            // 
            // Step
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "Step";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// Gets or sets the step's position in the steps collection of the parent Wizard.
        /// </summary>
        public int Position
        {
            get { return position; }
            set { position = value; }
        }
        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        [Category("Step"), Description("The step's description."), Localizable(true)]
        public string Caption
        {
            get { return text; }
            set { text = value;}
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Occurs when the wizard enters this step.
        /// </summary>
        protected virtual void OnEnter()
        {
        }
        /// <summary>
        /// Occurs when the wizard leaves this step.
        /// </summary>
        protected virtual void OnLeave()
        {
        }
        #endregion

        #region Methods
        private void ResizeLinkLabels(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control.GetType().Equals(typeof(LinkLabel)))
                {
                    LinkLabel linkLabel = (LinkLabel)control;
                    linkLabel.LinkArea = new LinkArea(0, linkLabel.Text.Length);
                }
                else if (control.GetType().Equals(typeof(Panel)))
                {
                    Panel panel = (Panel)control;
                    ResizeLinkLabels(panel.Controls);
                }
            }
        }
        // Executes the OnEnter event when the wizard is entering this step.
        public void ShowStep()
        {
            ResizeLinkLabels(Controls);
            OnEnter();
        }
        /// <summary>
        /// Logs properties
        /// </summary>
        public void LogStepProperties(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control.Visible && control.Enabled)
                {
                    if (control.GetType().Equals(typeof(TextBox)) ||
                        control.GetType().Equals(typeof(TextBoxMandatory)) ||
                        control.GetType().Equals(typeof(ComboBoxMandatory)) ||
                        control.GetType().Equals(typeof(ComboBox)) ||
                        control.GetType().Equals(typeof(ListBox)))
                    {
                        bool passwordCharPropertyFound = true;
                        string PasswordCharName = "PasswordChar";
                        if (control.GetType().GetMember(PasswordCharName, MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public).Length != 0)
                        {
                            passwordCharPropertyFound = control.GetType().InvokeMember(PasswordCharName, BindingFlags.GetProperty, null, control, null).ToString() == "\0";
                        }
                        if (passwordCharPropertyFound)
                        {
                            log.InfoFormat("Property {0}={1}", control.Name, control.Text);
                        }
                    }
                    else if (control.GetType().Equals(typeof(RadioButton)) ||
                        control.GetType().Equals(typeof(CheckBox)))
                    {
                        string checkStatus = control.GetType().InvokeMember("Checked", BindingFlags.GetProperty, null, control, null).ToString();
                        log.InfoFormat("Property {0}={1}", control.Name, checkStatus);
                    }
                    else
                    {
                        LogStepProperties(control.Controls);
                    }
                }
            }
        }
        /// <summary>
        /// Calls the OnLeave method to check if the wizard is allowed to leave the step.
        /// </summary>
        /// <returns>True if the wizard is allowed to leave the step.</returns>
        public bool HideStep()
        {
            // Logs the steps properties.
            LogStepProperties(this.Controls);

            // Initialize
            isValid = false;
            if (this.CheckControls())
            {
                // Calls step validation event.
                isValid = (OnValidate != null) ? OnValidate(this) : true;
            }
            log.InfoFormat("Is step valid={0}", isValid.ToString());
            if (isValid)
            {
                // Calls the leave event handler for the step so child classes can override the action.
                this.OnLeave();
            }
            // Result allow or not to leave this step (exit).
            return isValid;
        }
        /// <summary>
        /// Gets a value indicating if the step has been validated.
        /// </summary>
        public bool IsValid { get { return isValid; } }
        private bool CheckControl(Control control)
        {
            if (!((IMandatoryControl)control).Check())
            {
                // The control is not valid.
                return false;
            }
            return true;
        }
        private int CheckControls(Control.ControlCollection controls)
        {
            int controlsInError = 0;
            // Check all controls of the step (recursive).
            foreach (Control control in controls)
            {
                if (control.Visible && control.Enabled)
                {
                    if (control is IMandatoryControl)
                    {
                        IMandatoryControl mandatoryControl = (IMandatoryControl)control;
                        if (!CheckControl(control))
                        {
                            controlsInError++;
                        }
                    }
                    controlsInError += CheckControls(control.Controls);
                }
            }
            return controlsInError;
        }
        /// <summary>
        /// Checks all contrôls.
        /// </summary>
        public bool CheckControls()
        {
            return (CheckControls(Controls) == 0);
        }
        /// <summary>
        /// Executes the step's logic, it is called when the next button is pressed in the wizard.
        /// </summary>
        public void Execute()
        {
            if (OnExecution != null)
                OnExecution(this);
        }
        #endregion
        #region Properties Links
        /// <summary>
        /// The parent wizard.
        /// </summary>
        public Wizard Wizard
        {
            get { return wizard; }
            set { wizard = value; }
        }
        /// <summary>
        /// Gets or sets the previous step.
        /// </summary>
        public Step PreviousStep
        {
            get { return previousStep; }
            set { previousStep = value; }
        }
        /// <summary>
        /// Gets or sets the next step.
        /// </summary>
        public Step NextStep
        {
            get { return nextStep; }
            set { nextStep = value; }
        }
        #endregion
        #region Tab Management
        /// <summary>
        /// Initialize the control tabulation
        /// </summary>
        /// <param name="controls">The list of controls</param>
        protected void SetControlsOrder(Control[] controls)
        {
            int tabIndex = 0;
            foreach (Control control in controls)
            {
                control.TabIndex = tabIndex++;
            }
        }
        #endregion
    }
}
