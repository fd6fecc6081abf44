/*
 * Base form with a right-docked side panel that a CollapsibleSplitter opens and closes, next to a
 * narrow strip holding a help button. ShowHelpFor looks up a help file for an object and shows the
 * button only when one is found; clicking the button opens a help view in the panel.
 * ShowUserAssistanceWindow stacks views in the panel and opens it for the first one. Each view's
 * Closed event removes that view and collapses the panel once none remain.
 */
using System;
using System.Windows.Forms;

namespace fenvatec.UserAssistanceWindows
{
	public class FormWithUserAssistanceWindow : System.Windows.Forms.Form
    {
		/// <summary>
		/// Width used whenever the panel is expanded; it is taken from the first view shown while
		/// the field is still 0 and kept after that.
		/// </summary>
		private int userAssistanceWindowWidth;
		private System.Drawing.Size minimumSizeUAWVisible;
		private System.Drawing.Size minimumSizeUAWHidden;
        protected System.Windows.Forms.Panel userAssistanceWindow;
        protected NJFLib.Controls.CollapsibleSplitter splitterUserAssistanceWindow;
        protected System.Windows.Forms.Panel panelRight;
    	protected System.Windows.Forms.PictureBox helpButton;
    	protected System.Windows.Forms.Panel panelRightTop;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Set by ShowHelpFor and may be null; handed to each help view that the button opens.
        /// </summary>
        private string helpPath;
		/// <summary>
		/// Constructeur par défaut pour une nouvelle instance
		/// </summary>
		public FormWithUserAssistanceWindow()
		{
			try
			{
				// Requis pour la prise en charge du Concepteur Windows Forms
				InitializeComponent();

				helpButton.Visible = false;
			}
			catch {}
		}

		/// <summary>
		/// Libère les ressources système et la mémoire allouées par l'instance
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

		#region Code généré par Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du Concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormWithUserAssistanceWindow));
			this.userAssistanceWindow = new System.Windows.Forms.Panel();
			this.splitterUserAssistanceWindow = new NJFLib.Controls.CollapsibleSplitter();
			this.panelRight = new System.Windows.Forms.Panel();
			this.helpButton = new System.Windows.Forms.PictureBox();
			this.panelRightTop = new System.Windows.Forms.Panel();
			this.panelRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// userAssistanceWindow
			// 
			this.userAssistanceWindow.BackColor = System.Drawing.SystemColors.Control;
			this.userAssistanceWindow.Dock = System.Windows.Forms.DockStyle.Right;
			this.userAssistanceWindow.Location = new System.Drawing.Point(416, 0);
			this.userAssistanceWindow.Name = "userAssistanceWindow";
			this.userAssistanceWindow.Size = new System.Drawing.Size(240, 398);
			this.userAssistanceWindow.TabIndex = 13;
			// 
			// splitterUserAssistanceWindow
			// 
			this.splitterUserAssistanceWindow.AnimationDelay = 20;
			this.splitterUserAssistanceWindow.AnimationStep = 20;
			this.splitterUserAssistanceWindow.BackColor = System.Drawing.SystemColors.Control;
			this.splitterUserAssistanceWindow.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.splitterUserAssistanceWindow.ControlToHide = this.userAssistanceWindow;
			this.splitterUserAssistanceWindow.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterUserAssistanceWindow.ExpandParentForm = false;
			this.splitterUserAssistanceWindow.Location = new System.Drawing.Point(408, 0);
			this.splitterUserAssistanceWindow.Name = "splitterUserAssistanceWindow";
			this.splitterUserAssistanceWindow.TabIndex = 14;
			this.splitterUserAssistanceWindow.TabStop = false;
			this.splitterUserAssistanceWindow.UseAnimations = false;
			this.splitterUserAssistanceWindow.VisualStyle = NJFLib.Controls.VisualStyles.XP;
			// 
			// panelRight
			// 
			this.panelRight.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(81)), ((System.Byte)(88)), ((System.Byte)(139)));
			this.panelRight.Controls.Add(this.helpButton);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRight.Location = new System.Drawing.Point(656, 0);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(16, 398);
			this.panelRight.TabIndex = 12;
			// 
			// helpButton
			// 
			this.helpButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.helpButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
			this.helpButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.helpButton.Location = new System.Drawing.Point(0, 0);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(16, 16);
			this.helpButton.TabIndex = 1;
			this.helpButton.TabStop = false;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// panelRightTop
			// 
			this.panelRightTop.Location = new System.Drawing.Point(0, 0);
			this.panelRightTop.Name = "panelRightTop";
			this.panelRightTop.TabIndex = 0;
			// 
			// FormWithUserAssistanceWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(672, 398);
			this.Controls.Add(this.splitterUserAssistanceWindow);
			this.Controls.Add(this.userAssistanceWindow);
			this.Controls.Add(this.panelRight);
			this.Name = "FormWithUserAssistanceWindow";
			this.Text = "FormWithUserAssistanceWindow";
			this.panelRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected void ToggleUserAssistanceWindow(bool visible)
		{
			// ToggleState flips the splitter, so it is called only when the current state differs
			// from the requested one; repeated calls with the same flag leave the panel as it is.
			if ((this.splitterUserAssistanceWindow.IsCollapsed && visible)
				||
				(!this.splitterUserAssistanceWindow.IsCollapsed && !visible))
				this.splitterUserAssistanceWindow.ToggleState();
			this.userAssistanceWindow.Width = (visible) ? this.userAssistanceWindowWidth : 0;
		}

		public void ShowUserAssistanceWindow(UserAssistanceWindow uaw)
		{
			// A view counts as already shown when the panel holds a control of the same runtime
			// type and Name. In that case the new instance is not added and the panel is only
			// reopened.
			bool found = false;
			foreach (Control control in this.userAssistanceWindow.Controls)
				if (
					(control.GetType().Equals(uaw.GetType()))
					&&
					(control.Name == uaw.Name)
					)
				{
					found = true;
					break;
				}

			if (!found)
			{
				// Initialise la taille de la fenêtre d'aide si ce n'est déjà fait
				if (this.userAssistanceWindowWidth == 0)
					this.userAssistanceWindowWidth = uaw.Width;

				this.userAssistanceWindow.SuspendLayout();
				// si on a un page d'aide, on est non focusable
				uaw.Enabled = !(uaw.GetType().Equals(typeof(frmUserAssistanceWindowHelp)));

				uaw.Dock = DockStyle.Fill;
				this.userAssistanceWindow.Controls.Add(uaw);
				// Every view is docked to fill, so the one brought to the front is the one the
				// user sees.
				uaw.BringToFront();
				// Only the first view opens the panel; later views are added on top of an already
				// open panel.
				if (this.userAssistanceWindow.Controls.Count == 1)
					this.ToggleUserAssistanceWindow(true);
				this.userAssistanceWindow.ResumeLayout();

				uaw.Closed += new ClosedHandler(UserAssistanceWindowClosed);
				uaw.Validated += new ValidatedHandler(UserAssistanceWindowValidated);
			}
			else
				this.ToggleUserAssistanceWindow(true);
		}

		/// <summary>
		/// Hook that subclasses override to react when a view is validated; the base form does
		/// nothing.
		/// </summary>
		protected virtual void UserAssistanceWindowValidated(UserAssistanceWindow uaw)
		{
		}

		private void UserAssistanceWindowClosed(UserAssistanceWindow uaw)
		{
			uaw.Closed -= new ClosedHandler(UserAssistanceWindowClosed);
			uaw.Validated -= new ValidatedHandler(UserAssistanceWindowValidated);
			// Removes the first control with the same Name, whatever its type, then collapses the
			// panel once it is empty.
			for (int i = 0; i < this.userAssistanceWindow.Controls.Count; i++)
				if (this.userAssistanceWindow.Controls[i].Name == uaw.Name)
				{
					this.userAssistanceWindow.Controls.RemoveAt(i);
					break;
				}
			if (this.userAssistanceWindow.Controls.Count == 0)
				ToggleUserAssistanceWindow(false);
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			Cursor oldCursor = this.Cursor;
			this.ShowUserAssistanceWindow(new frmUserAssistanceWindowHelp(this.helpPath));
			this.Cursor = oldCursor;
		}

		protected void ShowHelpFor(object o)
		{
			this.helpPath = OnlineHelp.GetInstance().GetFile(o);
			this.helpButton.Visible = (this.helpPath != null);
		}

		public void ClearUserAssistanceWindows()
		{
			// Handlers are detached before the clear, so views removed here no longer call back
			// into this form. IsSubclassOf skips any control whose type is exactly
			// UserAssistanceWindow.
			foreach (Control c in this.userAssistanceWindow.Controls)
				if (c.GetType().IsSubclassOf(typeof(UserAssistanceWindow)))
				{
					UserAssistanceWindow uaw = (UserAssistanceWindow)c;
					uaw.Closed -= new ClosedHandler(UserAssistanceWindowClosed);
					uaw.Validated -= new ValidatedHandler(UserAssistanceWindowValidated);
				}
			this.SuspendLayout();
			Control[] removedControls = new Control[this.userAssistanceWindow.Controls.Count];
			this.userAssistanceWindow.Controls.CopyTo(removedControls, 0);
			this.userAssistanceWindow.Controls.Clear();
			foreach (Control removedControl in removedControls)
				removedControl.Dispose();
			this.ResumeLayout();

			ToggleUserAssistanceWindow(false);
		}
	}
}
