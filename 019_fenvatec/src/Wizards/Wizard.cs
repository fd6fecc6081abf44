using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Text;

using log4net;

using fenvatec.Controls;
using fenvatec.UserAssistanceWindows;

using MibeVio.Types;
using MibeVio.Database;



namespace fenvatec.Wizards
{
    /// <summary>
    /// This class is the default class for wizards.
    /// It is a windows with a specific graphical layout composed of a top bar with a title, 
    /// 
    /// It is derived from FormWithUserAssistanceWindow but if you want to inherit from a dialog,
    /// you can just copy this file and change the derivation.
    /// 
    /// Steps can be added to the center panel.
    /// A progress bar is provided to indicate the current state in the wizard completion.
    /// </summary>
    public class Wizard : FormWithUserAssistanceWindow
    {
        static Wizard()
        {
            ScriptModelCustomTool.fenvateclibPath = typeof(Wizard).Assembly.Location;
        }

        #region data
        // define the log
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel panelTop;
        private fenvatec.Controls.LinkButton linkButtonPrevious;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Panel panelButtonsLeft;
        private System.Windows.Forms.Panel panelBottomLine;
        private System.Windows.Forms.Panel panelBottomLineMargin;
        private System.Windows.Forms.PictureBox pictureBoxWizardBitmap;
        private System.Windows.Forms.Panel panelTopIcon;
        private System.Windows.Forms.PictureBox pictureBoxWizardIcon;
        private System.Windows.Forms.Panel panelTopBottom;
        private System.Windows.Forms.Panel panelTopSteps;
        protected System.Windows.Forms.Label labelWizardTitle;
        private System.Windows.Forms.Panel panelTopStepsFollowUp;
        private System.Windows.Forms.Panel panelTopStepsFollowUpRight;
        private System.Windows.Forms.Panel panelTopStepsFollowUpLeft;
        private System.Windows.Forms.Panel panelTopStepsFollowUpLeftLine;
        private System.Windows.Forms.Panel panelTopStepsFollowUpRightLine;
        private System.Windows.Forms.Panel panelTopStepsFollowUpIndicators;
        private System.Windows.Forms.Label labelStepTitle;
        private System.Windows.Forms.Panel panelSteps;

        /// <summary>
        /// Item that can be passed to the wizards
        /// </summary>
        private IBLEItem item;
        /// <summary>
        /// Format of the title of the steps (set at construction)
        /// </summary>
        string labelStepTitleFormat;
        /// <summary>
        /// Format of the progression label (set at construction)
        /// </summary>
        string labelStepProgressionFormat;

        /// <summary>
        /// Array of steps
        /// </summary>
        private ArrayList alSteps;

        /// <summary>
        /// Array of step indicator 
        /// </summary>
        private ArrayList alStepIndicators;

        protected System.Windows.Forms.Panel panelWizardExecution;
        private System.Windows.Forms.Label labelStepProgression;
        protected System.Windows.Forms.Label labelWait;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ProgressBar progressBar;
        private int indexCurrentStep;
        protected System.Windows.Forms.Panel panelCompleted;
        protected System.Windows.Forms.Label labelCompleted;
        private bool stopWizard;
        private bool stepsLoaded;
        private System.Windows.Forms.ListBox listBoxMessages;

        private fenvatec.Controls.LinkButton linkButtonValidate;
        private fenvatec.Controls.LinkButton linkButtonQuit;
        private System.Windows.Forms.Panel panelLeftMargin;
        private System.Windows.Forms.Panel panelButtonsRight;
        private System.Windows.Forms.Panel panelStepActions;
        private fenvatec.Controls.LinkButton linkButtonNext;

        /// <summary>
        /// First step that must be displayed.
        /// This value is set in case of error when a step is executed.
        /// </summary>
        private int firstStep = 0;

        /// <summary>
        /// Default size of the the windows (without steps)
        /// </summary>
        private Size defaultSize;

        /// <summary>
        /// Get the choosed item
        /// </summary>
        public IBLEItem Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// Load the differents steps for the wizard.
        /// For derived wizards :
        /// after calling LoadSteps, ShowDialog can be called to run the wizard
        /// </summary>
        protected virtual void LoadSteps()
        {
        }

        /// <summary>
        /// Show a wizard, load the steps and call the wizard.
        /// This method has to be used for any wizard
        /// </summary>
        /// <returns></returns>
        public DialogResult ShowWizard()
        {
            ClearSteps();
            stepsLoaded = false;
            try
            {
                LoadSteps();
            }
            catch (System.Exception e)
            {
                ShowError(e, typeof(Wizard));
                return DialogResult.OK;
            }

            if (alSteps.Count == 1)
            {
                linkButtonValidate.Visible = true;
            }
            else
            {
                linkButtonValidate.Visible = false;
            }

            if (alSteps.Count == 0)
            {
                return DialogResult.OK;
            }
            else
            {
                return ShowDialog();
            }
        }

        /// <summary>
        /// Delegate to advertise that the user has quitted the wizard
        /// </summary>
        protected virtual void OnQuit()
        {
        }

        /// <summary>
        /// This method is linked with Quit button of the windows
        /// it calls the OnQuit method 
        /// and next the closing of the windows (Close)
        /// </summary>
        /// <param name="sender">link button</param>
        /// <param name="e">event</param>
        private void linkButtonQuit_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            OnQuit();
            Close();
        }

        #endregion

        #region methods

        /// <summary>
        /// Create a default wizard
        /// </summary>
        public Wizard()
        {
            InitializeComponent();

            // no step
            this.linkButtonPrevious.Enabled = false;
            this.linkButtonNext.Enabled = false;
            this.panelTopStepsFollowUpIndicators.Width = 0;

            // save the format of some labels
            labelStepTitleFormat = labelStepTitle.Text;
            labelStepProgressionFormat = labelStepProgression.Text;

            // create arrays
            alSteps = new ArrayList();
            alStepIndicators = new ArrayList();

            // Previous and next steps
            this.linkButtonNext.Enabled = false;
            this.linkButtonPrevious.Enabled = false;

            this.linkButtonNext.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkStepNext_LinkClicked);
            this.linkButtonPrevious.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkStepPrevious_LinkClicked);

            // hide the user assistance window
            ToggleUserAssistanceWindow(false);

            // link the context sensitive help
            ShowHelpFor(this);
        }

 
        /// <summary>
        /// Clean up any resources being used.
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelTopSteps = new System.Windows.Forms.Panel();
            this.panelTopStepsFollowUp = new System.Windows.Forms.Panel();
            this.panelTopStepsFollowUpIndicators = new System.Windows.Forms.Panel();
            this.panelTopStepsFollowUpLeft = new System.Windows.Forms.Panel();
            this.labelStepTitle = new System.Windows.Forms.Label();
            this.panelTopStepsFollowUpLeftLine = new System.Windows.Forms.Panel();
            this.panelTopStepsFollowUpRight = new System.Windows.Forms.Panel();
            this.panelTopStepsFollowUpRightLine = new System.Windows.Forms.Panel();
            this.labelWizardTitle = new System.Windows.Forms.Label();
            this.panelTopBottom = new System.Windows.Forms.Panel();
            this.panelTopIcon = new System.Windows.Forms.Panel();
            this.pictureBoxWizardIcon = new System.Windows.Forms.PictureBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelButtonsRight = new System.Windows.Forms.Panel();
            this.panelStepActions = new System.Windows.Forms.Panel();
            this.linkButtonNext = new fenvatec.Controls.LinkButton();
            this.panelButtonsLeft = new System.Windows.Forms.Panel();
            this.linkButtonValidate = new fenvatec.Controls.LinkButton();
            this.linkButtonQuit = new fenvatec.Controls.LinkButton();
            this.linkButtonPrevious = new fenvatec.Controls.LinkButton();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelLeftMargin = new System.Windows.Forms.Panel();
            this.pictureBoxWizardBitmap = new System.Windows.Forms.PictureBox();
            this.panelBottomLine = new System.Windows.Forms.Panel();
            this.panelBottomLineMargin = new System.Windows.Forms.Panel();
            this.panelSteps = new System.Windows.Forms.Panel();
            this.panelCompleted = new System.Windows.Forms.Panel();
            this.labelCompleted = new System.Windows.Forms.Label();
            this.panelWizardExecution = new System.Windows.Forms.Panel();
            this.listBoxMessages = new System.Windows.Forms.ListBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelWait = new System.Windows.Forms.Label();
            this.labelStepProgression = new System.Windows.Forms.Label();
            this.panelRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpButton)).BeginInit();
            this.panelTop.SuspendLayout();
            this.panelTopSteps.SuspendLayout();
            this.panelTopStepsFollowUp.SuspendLayout();
            this.panelTopStepsFollowUpLeft.SuspendLayout();
            this.panelTopStepsFollowUpRight.SuspendLayout();
            this.panelTopIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizardIcon)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.panelButtonsRight.SuspendLayout();
            this.panelButtonsLeft.SuspendLayout();
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizardBitmap)).BeginInit();
            this.panelSteps.SuspendLayout();
            this.panelCompleted.SuspendLayout();
            this.panelWizardExecution.SuspendLayout();
            this.SuspendLayout();
            // 
            // userAssistanceWindow
            // 
            resources.ApplyResources(this.userAssistanceWindow, "userAssistanceWindow");
            // 
            // splitterUserAssistanceWindow
            // 
            resources.ApplyResources(this.splitterUserAssistanceWindow, "splitterUserAssistanceWindow");
            // 
            // panelRight
            // 
            resources.ApplyResources(this.panelRight, "panelRight");
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.White;
            this.panelTop.Controls.Add(this.panelTopSteps);
            this.panelTop.Controls.Add(this.panelTopBottom);
            this.panelTop.Controls.Add(this.panelTopIcon);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // panelTopSteps
            // 
            this.panelTopSteps.Controls.Add(this.panelTopStepsFollowUp);
            this.panelTopSteps.Controls.Add(this.labelWizardTitle);
            resources.ApplyResources(this.panelTopSteps, "panelTopSteps");
            this.panelTopSteps.Name = "panelTopSteps";
            // 
            // panelTopStepsFollowUp
            // 
            this.panelTopStepsFollowUp.Controls.Add(this.panelTopStepsFollowUpIndicators);
            this.panelTopStepsFollowUp.Controls.Add(this.panelTopStepsFollowUpLeft);
            this.panelTopStepsFollowUp.Controls.Add(this.panelTopStepsFollowUpRight);
            resources.ApplyResources(this.panelTopStepsFollowUp, "panelTopStepsFollowUp");
            this.panelTopStepsFollowUp.Name = "panelTopStepsFollowUp";
            // 
            // panelTopStepsFollowUpIndicators
            // 
            this.panelTopStepsFollowUpIndicators.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelTopStepsFollowUpIndicators, "panelTopStepsFollowUpIndicators");
            this.panelTopStepsFollowUpIndicators.Name = "panelTopStepsFollowUpIndicators";
            // 
            // panelTopStepsFollowUpLeft
            // 
            this.panelTopStepsFollowUpLeft.Controls.Add(this.labelStepTitle);
            this.panelTopStepsFollowUpLeft.Controls.Add(this.panelTopStepsFollowUpLeftLine);
            resources.ApplyResources(this.panelTopStepsFollowUpLeft, "panelTopStepsFollowUpLeft");
            this.panelTopStepsFollowUpLeft.Name = "panelTopStepsFollowUpLeft";
            // 
            // labelStepTitle
            // 
            resources.ApplyResources(this.labelStepTitle, "labelStepTitle");
            this.labelStepTitle.Name = "labelStepTitle";
            // 
            // panelTopStepsFollowUpLeftLine
            // 
            this.panelTopStepsFollowUpLeftLine.BackColor = System.Drawing.SystemColors.Desktop;
            resources.ApplyResources(this.panelTopStepsFollowUpLeftLine, "panelTopStepsFollowUpLeftLine");
            this.panelTopStepsFollowUpLeftLine.Name = "panelTopStepsFollowUpLeftLine";
            // 
            // panelTopStepsFollowUpRight
            // 
            this.panelTopStepsFollowUpRight.Controls.Add(this.panelTopStepsFollowUpRightLine);
            resources.ApplyResources(this.panelTopStepsFollowUpRight, "panelTopStepsFollowUpRight");
            this.panelTopStepsFollowUpRight.Name = "panelTopStepsFollowUpRight";
            // 
            // panelTopStepsFollowUpRightLine
            // 
            this.panelTopStepsFollowUpRightLine.BackColor = System.Drawing.SystemColors.Desktop;
            resources.ApplyResources(this.panelTopStepsFollowUpRightLine, "panelTopStepsFollowUpRightLine");
            this.panelTopStepsFollowUpRightLine.Name = "panelTopStepsFollowUpRightLine";
            // 
            // labelWizardTitle
            // 
            resources.ApplyResources(this.labelWizardTitle, "labelWizardTitle");
            this.labelWizardTitle.Name = "labelWizardTitle";
            // 
            // panelTopBottom
            // 
            resources.ApplyResources(this.panelTopBottom, "panelTopBottom");
            this.panelTopBottom.Name = "panelTopBottom";
            // 
            // panelTopIcon
            // 
            this.panelTopIcon.Controls.Add(this.pictureBoxWizardIcon);
            resources.ApplyResources(this.panelTopIcon, "panelTopIcon");
            this.panelTopIcon.Name = "panelTopIcon";
            // 
            // pictureBoxWizardIcon
            // 
            resources.ApplyResources(this.pictureBoxWizardIcon, "pictureBoxWizardIcon");
            this.pictureBoxWizardIcon.Name = "pictureBoxWizardIcon";
            this.pictureBoxWizardIcon.TabStop = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.panelButtonsRight);
            this.panelButtons.Controls.Add(this.panelButtonsLeft);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // panelButtonsRight
            // 
            resources.ApplyResources(this.panelButtonsRight, "panelButtonsRight");
            this.panelButtonsRight.Controls.Add(this.panelStepActions);
            this.panelButtonsRight.Controls.Add(this.linkButtonNext);
            this.panelButtonsRight.Name = "panelButtonsRight";
            this.panelButtonsRight.Resize += new System.EventHandler(this.panelButtonsRight_Resize);
            // 
            // panelStepActions
            // 
            resources.ApplyResources(this.panelStepActions, "panelStepActions");
            this.panelStepActions.Name = "panelStepActions";
            // 
            // linkButtonNext
            // 
            this.linkButtonNext.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.linkButtonNext, "linkButtonNext");
            this.linkButtonNext.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonNext.Image")));
            this.linkButtonNext.Name = "linkButtonNext";
            // 
            // panelButtonsLeft
            // 
            this.panelButtonsLeft.Controls.Add(this.linkButtonValidate);
            this.panelButtonsLeft.Controls.Add(this.linkButtonQuit);
            this.panelButtonsLeft.Controls.Add(this.linkButtonPrevious);
            resources.ApplyResources(this.panelButtonsLeft, "panelButtonsLeft");
            this.panelButtonsLeft.Name = "panelButtonsLeft";
            // 
            // linkButtonValidate
            // 
            this.linkButtonValidate.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.linkButtonValidate, "linkButtonValidate");
            this.linkButtonValidate.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonValidate.Image")));
            this.linkButtonValidate.Name = "linkButtonValidate";
            this.linkButtonValidate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkButtonValidate_LinkClicked);
            // 
            // linkButtonQuit
            // 
            this.linkButtonQuit.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.linkButtonQuit, "linkButtonQuit");
            this.linkButtonQuit.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonQuit.Image")));
            this.linkButtonQuit.Name = "linkButtonQuit";
            this.linkButtonQuit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkButtonQuit_LinkClicked);
            // 
            // linkButtonPrevious
            // 
            this.linkButtonPrevious.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.linkButtonPrevious, "linkButtonPrevious");
            this.linkButtonPrevious.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonPrevious.Image")));
            this.linkButtonPrevious.Name = "linkButtonPrevious";
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(235)))), ((int)(((byte)(243)))));
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Controls.Add(this.panelLeftMargin);
            this.panelLeft.Controls.Add(this.pictureBoxWizardBitmap);
            this.panelLeft.Name = "panelLeft";
            // 
            // panelLeftMargin
            // 
            this.panelLeftMargin.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
            this.panelLeftMargin.Name = "panelLeftMargin";
            // 
            // pictureBoxWizardBitmap
            // 
            this.pictureBoxWizardBitmap.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBoxWizardBitmap, "pictureBoxWizardBitmap");
            this.pictureBoxWizardBitmap.Name = "pictureBoxWizardBitmap";
            this.pictureBoxWizardBitmap.TabStop = false;
            // 
            // panelBottomLine
            // 
            this.panelBottomLine.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.panelBottomLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panelBottomLine, "panelBottomLine");
            this.panelBottomLine.Name = "panelBottomLine";
            // 
            // panelBottomLineMargin
            // 
            resources.ApplyResources(this.panelBottomLineMargin, "panelBottomLineMargin");
            this.panelBottomLineMargin.Name = "panelBottomLineMargin";
            // 
            // panelSteps
            // 
            this.panelSteps.BackColor = System.Drawing.SystemColors.Window;
            this.panelSteps.Controls.Add(this.panelCompleted);
            this.panelSteps.Controls.Add(this.panelWizardExecution);
            resources.ApplyResources(this.panelSteps, "panelSteps");
            this.panelSteps.Name = "panelSteps";
            // 
            // panelCompleted
            // 
            this.panelCompleted.Controls.Add(this.labelCompleted);
            resources.ApplyResources(this.panelCompleted, "panelCompleted");
            this.panelCompleted.Name = "panelCompleted";
            // 
            // labelCompleted
            // 
            resources.ApplyResources(this.labelCompleted, "labelCompleted");
            this.labelCompleted.Name = "labelCompleted";
            // 
            // panelWizardExecution
            // 
            this.panelWizardExecution.Controls.Add(this.listBoxMessages);
            this.panelWizardExecution.Controls.Add(this.progressBar);
            this.panelWizardExecution.Controls.Add(this.labelStatus);
            this.panelWizardExecution.Controls.Add(this.labelWait);
            this.panelWizardExecution.Controls.Add(this.labelStepProgression);
            resources.ApplyResources(this.panelWizardExecution, "panelWizardExecution");
            this.panelWizardExecution.Size = new System.Drawing.Size(504, 370);
            this.panelWizardExecution.Name = "panelWizardExecution";
            // 
            // listBoxMessages
            // 
            resources.ApplyResources(this.listBoxMessages, "listBoxMessages");
            this.listBoxMessages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listBoxMessages.Name = "listBoxMessages";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // labelWait
            // 
            resources.ApplyResources(this.labelWait, "labelWait");
            this.labelWait.Name = "labelWait";
            // 
            // labelStepProgression
            // 
            resources.ApplyResources(this.labelStepProgression, "labelStepProgression");
            this.labelStepProgression.Name = "labelStepProgression";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panelSteps);
            this.Controls.Add(this.panelBottomLine);
            this.Controls.Add(this.panelBottomLineMargin);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelTop);
            this.Name = "Wizard";
            this.Controls.SetChildIndex(this.panelRight, 0);
            this.Controls.SetChildIndex(this.userAssistanceWindow, 0);
            this.Controls.SetChildIndex(this.splitterUserAssistanceWindow, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panelLeft, 0);
            this.Controls.SetChildIndex(this.panelButtons, 0);
            this.Controls.SetChildIndex(this.panelBottomLineMargin, 0);
            this.Controls.SetChildIndex(this.panelBottomLine, 0);
            this.Controls.SetChildIndex(this.panelSteps, 0);
            this.panelRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.helpButton)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelTopSteps.ResumeLayout(false);
            this.panelTopStepsFollowUp.ResumeLayout(false);
            this.panelTopStepsFollowUpLeft.ResumeLayout(false);
            this.panelTopStepsFollowUpRight.ResumeLayout(false);
            this.panelTopIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizardIcon)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.panelButtonsRight.ResumeLayout(false);
            this.panelButtonsRight.PerformLayout();
            this.panelButtonsLeft.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWizardBitmap)).EndInit();
            this.panelSteps.ResumeLayout(false);
            this.panelCompleted.ResumeLayout(false);
            this.panelWizardExecution.ResumeLayout(false);
            this.ResumeLayout(false);
            defaultSize = this.Size;
        }
        #endregion

        #region instanciate wizards
        /// <summary>
        /// Create wizard
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Wizard CreateWizard(string name)
        {
            string complete_name = "fenvatec.Wizards.Wizard" + name;
            try
            {
                log.InfoFormat("Create wizard {0}", complete_name);
                return (Wizard)typeof(Wizard).Assembly.CreateInstance(complete_name);
            }
            catch
            {
            }

            MessageBox.Show((IWin32Window)null, string.Format("The creation of the wizard {0} failed", complete_name), "FENVATEC", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return (null);
        }
        #endregion

        #region management of the steps

        /// <summary>
        /// Delete the steps of the windows
        /// </summary>
        protected void ClearSteps()
        {
            alStepIndicators.Clear();

            SuspendLayout();

            foreach (Step step in alSteps)
            {
                foreach (Control ctrl in panelSteps.Controls)
                {
                    if (ctrl == step)
                    {
                        panelSteps.Controls.Remove(ctrl);
                    }
                }
            }

            alSteps.Clear();
            panelTopStepsFollowUpIndicators.Controls.Clear();

            ResumeLayout();

            indexCurrentStep = 0;
            firstStep = 0;

            linkButtonValidate.Visible = false;

            stepsLoaded = false;
        }

        /// <summary>
        /// delegate called when the user clicks on an indicator of steps
        /// we change the visible step and the current step indicator
        /// </summary>
        /// <param name="step">new current step</param>
        private void Step_OnSelect(Step step)
        {
            this.Step = step;
        }

        #region Step indicators


        /// <summary>
        /// This method changes the step when the user clicks on an indicator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void stepIndicator_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // change the step
            StepIndicator stepIndicator = (StepIndicator)sender;
            this.Step = (Step)stepIndicator.Tag;
        }

        /// <summary>
        /// This method changes the current step when the user clicks on the "Next" link button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkStepNext_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            fenvatec.Controls.LinkButton linkButton = (fenvatec.Controls.LinkButton)sender;
            Cursor currentCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            if (this.Step.HideStep())
            {
                this.Step = (Step)linkButton.Tag;
            }
            Cursor = currentCursor;
        }


        /// <summary>
        /// This method changes the current step when the user clicks on the "Previous" link button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkStepPrevious_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            fenvatec.Controls.LinkButton linkButton = (fenvatec.Controls.LinkButton)sender;
            Cursor currentCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            this.Step = (Step)linkButton.Tag;
            Cursor = currentCursor;
        }


        /// <summary>
        /// indicator of the current step
        /// </summary>
        protected StepIndicator StepIndicator
        {
            get
            {
                return ((StepIndicator)alStepIndicators[indexCurrentStep]);
            }
        }


        #endregion

        /// <summary>
        /// Add a step at the end of the steps.
        /// </summary>
        /// <param name="step"></param>
        private void LoadStep(Step step)
        {
            // link the step to the wizard
            step.Wizard = this;

            // the size of the step is the size of the wizard
            step.Dock = System.Windows.Forms.DockStyle.Fill;

            // step position
            step.Position = alSteps.Count;

            // In the follow up of the steps on the top, we add an indicator
            StepIndicator stepIndicator = new StepIndicator();

            stepIndicator.Text = Convert.ToString(step.Position + 1);
            stepIndicator.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.stepIndicator_LinkClicked);
            stepIndicator.Tag = step;
            stepIndicator.Top = 0;
            stepIndicator.Left = step.Position * stepIndicator.Width;
            stepIndicator.Top = this.panelTopStepsFollowUpIndicators.Height - stepIndicator.Height;
            stepIndicator.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            stepIndicator.BorderLineColor = panelTopStepsFollowUpLeftLine.BackColor;

            // This indicator is not active
            stepIndicator.Desactivate(false);

            panelTopStepsFollowUpIndicators.Width = (step.Position + 1) * stepIndicator.Width;

            SuspendLayout();

            // add the step to the container panel
            this.panelSteps.Controls.Add(step);

            // add the step indicator to the follow up panel
            panelTopStepsFollowUpIndicators.Controls.Add(stepIndicator);

            ResumeLayout();

            // Add the step for the wizard in the array of steps
            log.InfoFormat("Add step '{0}'", step.Caption);
            alSteps.Add(step);
            alStepIndicators.Add(stepIndicator);

            if (1 == step.Position)
            {
                // if the step added is the second step,
                // the "next" button is linked to this step
                this.ChangeLinkButtonState(step, linkButtonNext);
            }
        }

        /// <summary>
        /// Load a steps for the wizard
        /// </summary>
        /// <param name="steps"></param>
        protected void LoadSteps(Step[] steps, OnWizardCompletedHandler OnWizardCompleted)
        {
            log.Info("LoadSteps");
            onWizardCompleted = OnWizardCompleted;

            // suppress the old steps
            if(stepsLoaded)
            {
                ClearSteps();
            }
            stepsLoaded = false;

            // restore the default size of the window
            this.Size = defaultSize;

            // if no steps just hide the window
            if (steps == null)
            {
                stepsLoaded = true;
                this.Step = null;
                return;
            }

            int maxHeight = 0;

            // load the step in the wizard
            for (int i = 0; i < steps.Length; i++)
            {
                Step step = steps[i]; 
                if (step != null)
                {
                    // for the "step actions" ("next" and "previous" buttons)
                    step.AutoScroll = true;

                    // link to the "next" and "previous" button
                    step.PreviousStep = (i > 0) ? steps[i - 1] : null;
                    step.NextStep = (steps.Length > 1) && ((i + 1) < steps.Length) ? steps[i + 1] : null;

                    LoadStep(step);

                    // if the windows is too small for a step, modify the layout
                    // of the windows
                    if (maxHeight < step.Height)
                    {
                        maxHeight = step.Height;
                    }
                }
            }

            // if the windows is too small for the steps, modify the layout of the window
            if (0 < maxHeight)
            {
                this.Size = new System.Drawing.Size(this.Width, 235 + maxHeight);
            }

            // first step : activate it
            this.Step = (Step)alSteps[0];

            stepsLoaded = true;
        }

        /// <summary>
        /// Current step
        /// </summary>
        protected Step Step
        {
            get
            {
                return ((Step)alSteps[indexCurrentStep]);
            }
            set
            {
                if (value != null)
                {
                    panelTopStepsFollowUp.Visible = true;

                    ClearUserAssistanceWindows();
                    ClearStepActions();

                    // deactivate the indicator
                    this.StepIndicator.Desactivate(true);

                    // new current index
                    indexCurrentStep = value.Position;

                    // title
                    StringBuilder title = new StringBuilder();
                    title.AppendFormat(labelStepTitleFormat, value.Position + 1, value.Caption);

                    labelStepTitle.Text = title.ToString();

                    log.Info(title.ToString());

                    // show the step
                    this.Step.ShowStep();

                    // bring front the current step
                    this.Step.BringToFront();

                    // indicator activated
                    this.StepIndicator.Activate();

                    // give the help for the current step
                    ShowHelpFor(this.Step);

                    // buttons "Previous" and "Next"
                    Step previousStep = null;
                    Step nextStep = null;

                    if (indexCurrentStep > 0)
                    {
                        previousStep = (Step)alSteps[indexCurrentStep - 1];
                    }
                    if (indexCurrentStep < alSteps.Count - 1)
                    {
                        nextStep = (Step)alSteps[indexCurrentStep + 1];
                    }
                    this.ChangeLinkButtonState(previousStep, linkButtonPrevious);
                    this.ChangeLinkButtonState(nextStep, linkButtonNext);

                    // button "Finish"
                    this.linkButtonValidate.Visible = (indexCurrentStep == (alSteps.Count - 1));
                }
            }
        }
        #endregion

        /// <summary>
        /// Change the state of the button "<" = Previous step 
        /// and ">" = Next step.
        /// If the step is null, the button should be hide.
        /// </summary>
        /// <param name="step"></param>
        /// <param name="linkButton"></param>
        private void ChangeLinkButtonState(Step step, fenvatec.Controls.LinkButton linkButton)
        {
            if (step == null)
            {
                linkButton.Visible = false;
            }
            else
            {
                linkButton.Enabled = true;
                linkButton.Visible = true;
                linkButton.Text = step.Caption;
            }
            linkButton.Tag = step;
        }

        /// <summary>
        /// The method is called to launch the wizard in itself,
        /// after all the previous checks have been made.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkButtonValidate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (this.Step.HideStep())
            {
                // check all the steps
                foreach (Step step in alSteps)
                {
                    if (!step.CheckControls())
                    {
                        // the step for the user's correction ...
                        this.Step = step;

                        // and stop the wizard
                        return;
                    }
                }

                log.InfoFormat("Execution of the wizard {0}", GetType().Name);

                // if all the steps are OK, we can run the wizard itself

                // Hide the follow up of the wizard at the top
                SuspendLayout();

                // hide the follow up bar
                panelTopStepsFollowUp.Visible = false;

                // hide the buttons "Previous" and "Next"
                linkButtonNext.Visible = false;
                linkButtonPrevious.Visible = false;

                // clear the messages display
                listBoxMessages.Items.Clear();

                // show the panel for the execution of the wizard
                this.panelWizardExecution.BringToFront();
             
                // initialise the stage bar
                progressBar.Minimum = 0;
                progressBar.Maximum = alSteps.Count;
                progressBar.Value = firstStep;
                progressBar.Step = 1;

                ResumeLayout();

                stopWizard = false;

                Cursor currentCursor = Cursor;
                Cursor = Cursors.WaitCursor;

                // hide the "Finish" button
                linkButtonValidate.Visible = false;

                for (int i = firstStep; (i < alSteps.Count); i++)
                {
                    Step step = (Step)alSteps[i];

                    // update the form
                    SuspendLayout();

                    StringBuilder stepExecutionProgression = new StringBuilder();
                    stepExecutionProgression.AppendFormat(labelStepProgressionFormat, step.Position + 1, step.Caption);
                    labelStepProgression.Text = stepExecutionProgression.ToString();

                    ShowProgressMessage("");

                    ResumeLayout();

                    System.Windows.Forms.Application.DoEvents();

                    // execution of the step
                    try
                    {
                        log.InfoFormat("Execute {0}", stepExecutionProgression.ToString());

                        step.Execute();

                        log.InfoFormat("{0} executed", stepExecutionProgression.ToString());
                    }
                    catch (System.Exception e2)
                    {
                        // show the message error
                        ResourceManager rm = new ResourceManager();
                        string message = rm.GetString("wizard.exception");
                        StringBuilder exc_message = new StringBuilder();
                        exc_message.AppendFormat(message, step.Caption, e2.Source, e2.Message);
                        string exception_message = exc_message.ToString();

                        // the message window
                        WizardError wizardError = new WizardError();

                        // last messages
                        Object[] msgs = new Object[listBoxMessages.Items.Count];
                        listBoxMessages.Items.CopyTo(msgs, 0);

                        wizardError.ShowError(this.Text, step, e2.Source, e2.Message, msgs);
                        
                        log.ErrorFormat("Exception. Source:{0} Message:{1}"
                            + Exception.GetExceptionLocation(e2), e2.Source,
                            (e2.InnerException != null) ? e2.Message + " " + e2.InnerException.Message : e2.Message);

                        // show the step for which a problem has occured
                        this.Step = step;

                        // the first step to execute if the wizard is restarted
                        firstStep = step.Position;

                        Cursor = currentCursor;

                        return;
                    }

                    progressBar.PerformStep();

                    System.Windows.Forms.Application.DoEvents();

                    if (stopWizard)
                    {
                        break;
                    }
                }

                Cursor = currentCursor;

                firstStep = 0;

                // show the completion panel
                panelCompleted.BringToFront();

                log.Info("Completed");

                if (onWizardCompleted != null)
                {
                    onWizardCompleted();
                }
            }
        }

        /// <summary>
        /// callback of the link "stop" to abort the execution of a wizard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkButtonStop_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            stopWizard = true;
        }

        /// <summary>
        /// Show a progress message for the wizard
        /// The message is got from the object class belonging resources
        /// </summary>
        /// <param name="o"></param>
        protected void ShowProgressMessage(Object o)
        {
            ResourceManager rm = new ResourceManager();
            string idMessage = "fenvatec.Wizards." + o.GetType().FullName + ".InProgress";
            ShowProgressMessage(rm.GetString(idMessage));
        }

        /// <summary>
        /// Show a progress message for the wizard
        /// </summary>
        /// <param name="message"></param>
        protected void ShowProgressMessage(string message)
        {
            if (message.Length > 0)
            {
                log.Debug(message);
                listBoxMessages.Items.Add(message);
                listBoxMessages.SelectedIndex = listBoxMessages.Items.Count - 1;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Show a simple error messages
        /// </summary>
        /// <param name="message"></param>
        private static void ShowMessageBoxError(string message, Type type)
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Wizard));

            log.Error(message);

            MessageBox.Show((IWin32Window)null, message, resources.GetString("$this.Text"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Show an information message
        /// </summary>
        /// <param name="message"></param>
        private static void ShowMessageBoxInfo(string message, Type type)
        {
            // Create a resource manager to ref resources in the title and message texts.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Wizard));

            log.Info(message);

            MessageBox.Show((IWin32Window)null, message, resources.GetString("$this.Text"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Show warning
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static DialogResult ShowMessageBoxWarning(string message, Type type)
        {
            // Create a resource manager to ref resources in the title and message texts.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Wizard));

            log.Warn(message);

            return (MessageBox.Show((IWin32Window)null, message + "\n" + GetMessageFromResource("AreYouSure", type), resources.GetString("$this.Text"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning));
        }

        private static string GetMessageFromResource(System.Resources.ResourceManager rm, Type type, string idMessage)
        {
            string idResource = type.FullName + ".error." + idMessage;
            string message = rm.GetString(idResource);
            if (message == null)
            {
                Type type_parent = type.BaseType;
                if (!type_parent.Equals(typeof(object)))
                {
                    message = GetMessageFromResource(rm, type_parent, idMessage);
                }
            }
            if (message == null)
            {
                return (idMessage);
            }
            return (message);
        }

        /// <summary>
        /// Get the message for a resource
        /// </summary>
        /// <param name="idMessage"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetMessageFromResource(string idMessage, Type type)
        {
            // Create a resource manager to ref resources in the title and message texts.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("fenvatec.Resource", typeof(Wizard).Assembly);
            string message = resources.GetString(idMessage);
            if (message == null)
            {
                message = GetMessageFromResource(resources, type, idMessage);
            }
            if (message == null)
            {
                return (idMessage);
            }
            return (message);
        }

        /// <summary>
        /// Show a wizard warning message
        /// </summary>
        /// <param name="idMessage"></param>
        /// <param name="args"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DialogResult ShowWarning(string idMessage, object[] args, Type type)
        {
            string message = GetMessageFromResource(idMessage, type);
            StringBuilder formatted_message = new StringBuilder();
            formatted_message.AppendFormat(message, args);
            return (ShowMessageBoxWarning(formatted_message.ToString(), type));
        }

        /// <summary>
        /// Show a wizard information message
        /// </summary>
        /// <param name="idMessage"></param>
        /// <param name="args"></param>
        /// <param name="type"></param>
        public static void ShowInfo(string idMessage, object[] args, Type type)
        {
            string message = GetMessageFromResource(idMessage, type);
            StringBuilder formatted_message = new StringBuilder();
            formatted_message.AppendFormat(message, args);
            ShowMessageBoxInfo(formatted_message.ToString(), type);
        }

        /// <summary>
        /// Show an information message with sub messages
        /// </summary>
        /// <param name="idSource"></param>
        /// <param name="source_args"></param>
        /// <param name="idMessage"></param>
        /// <param name="message_args"></param>
        /// <param name="idMessages"></param>
        /// <param name="messages_args"></param>
        /// <param name="type"></param>
        public static void ShowInfo(string idSource, object[] source_args, string idMessage, object[] message_args, string[] idMessages, object[][] messages_args, Type type)
        {
            // Source
            try
            {
                idSource = GetMessageFromResource(idSource, type);
                idSource = string.Format(idSource, source_args);
            }
            catch
            {
            }
            // Message
            try
            {
                idMessage = GetMessageFromResource(idMessage, type);
                idMessage = string.Format(idMessage, message_args);
            }
            catch
            {
            }
            // Messages
            int message_index;
            for (message_index = 0; message_index < idMessages.Length; message_index++)
            {
                try
                {
                    idMessages[message_index] = GetMessageFromResource(idMessages[message_index], type);
                    idMessages[message_index] = string.Format(idMessages[message_index], messages_args[message_index]);
                }
                catch
                {
                }
            }

            WizardInfo.ShowInfo(null, null, idSource, idMessage, idMessages);
        }
        #region step actions
        private void ClearStepActions()
        {
            SuspendLayout();

            Control[] oldActions = new Control[panelStepActions.Controls.Count];
            panelStepActions.Controls.CopyTo(oldActions, 0);
            panelStepActions.Controls.Clear();
            foreach (Control oldAction in oldActions)
            {
                Font oldFont = oldAction.Font;
                oldAction.Dispose();
                oldFont.Dispose();
            }
            countStepActions = 0;

            // Size of the "Step action" panel => original size 
            panelStepActions.Height = 64;

            ResumeLayout();
        }

        public void AddStepAction(StepAction stepAction)
        {
            // label of the action
            System.Windows.Forms.LinkLabel label = new LinkLabel();
            label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);
            label.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            label.ActiveLinkColor = System.Drawing.Color.Black;
            label.LinkColor = label.ActiveLinkColor;
            label.BackColor = this.BackColor;
            label.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            label.Dock = System.Windows.Forms.DockStyle.Bottom;
            label.Name = stepAction.Name;
            label.Text = stepAction.Text;
            label.Tag = stepAction;
            label.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkStepAction_LinkClicked);
            label.Height = 18;
            label.Width = panelStepActions.Width;
            label.ImageIndex = 0;
            label.Visible = true;

            // add the label
            SuspendLayout();

            panelStepActions.Controls.Add(label);

            countStepActions++;

            if ((countStepActions * 18) > panelStepActions.Height)
            {
                panelButtons.Height = linkButtonNext.Height + (countStepActions * 18);
            }

            ResumeLayout();
        }

        public void ShowStepAction(StepAction stepAction)
        {
            if (panelStepActions.Controls.ContainsKey(stepAction.Name))
            {
                panelStepActions.Controls[stepAction.Name].Visible = true;
            }
        }

        public void HideStepAction(StepAction stepAction)
        {
            if (panelStepActions.Controls.ContainsKey(stepAction.Name))
            {
                panelStepActions.Controls[stepAction.Name].Visible = false;
            }
        }

        private void linkStepAction_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Windows.Forms.LinkLabel label = (System.Windows.Forms.LinkLabel)sender;
            StepAction stepAction = (StepAction)label.Tag;
            if (stepAction != null)
            {
                stepAction.OnAction();
            }
        }

        private event OnWizardCompletedHandler onWizardCompleted;

        private int countStepActions;
        #endregion

        public new void ShowError(System.Exception e, Type type)
        {
            ShowMessageBoxError(e.Message, type);
        }

        /// <summary>
        /// Show an error message
        /// </summary>
        /// <param name="idMessage"></param>
        /// <param name="type"></param>
        public static void ShowError(string idMessage, Type type)
        {
            ShowMessageBoxError(Wizard.GetMessageFromResource(idMessage, type), type);
        }

        /// <summary>
        /// Show an error message with arguments
        /// </summary>
        /// <param name="idMessage"></param>
        /// <param name="args"></param>
        /// <param name="type"></param>
        public static void ShowError(string idMessage, object[] args, Type type)
        {
            string message = Wizard.GetMessageFromResource(idMessage, type);
            StringBuilder formatted_message = new StringBuilder();
            formatted_message.AppendFormat(message, args);
            ShowMessageBoxError(formatted_message.ToString(), type);
        }

        private void panelButtonsRight_Resize(object sender, EventArgs e)
        {
            panelButtons.Height = panelButtonsRight.Height;
        }
        #endregion
    }
}
