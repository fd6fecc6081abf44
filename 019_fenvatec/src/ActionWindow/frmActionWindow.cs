/*
 * Base dialog that subclasses extend to run one action on a set of items. The Items setter passes
 * the items to the OnSelectItem or OnSelectItems hook, and OK or Apply first check every visible,
 * enabled IMandatoryControl before calling OnAction. In per-item mode, OK acts on the current
 * item, while Apply acts on it, moves the shared currentItem index forward and closes the form
 * after the last item; in all-items mode, OK loops over every item. A side panel holds assistance
 * windows, and ToggleUserAssistanceWindow widens or narrows the form and its minimum size as that
 * panel opens or closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MibeVio.Types;
using log4net;
using NJFLib.Controls;
using UMAPILib;
using fenvatec.Controls;
using GarteRia;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindow.
	/// </summary>
	public class frmActionWindow : Form
	{
		protected static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Items the action works on; null until the Items setter or ShowActionForm(item) assigns
		/// them.
		/// </summary>
		private IBLEItem[] items;
		/// <summary>
		/// Index into items used in per-item mode; Apply increments it, and CurrentItem reads it
		/// without a bounds check.
		/// </summary>
		private int currentItem;
		private Panel panelHelp;
		private PictureBox helpButton;
		/// <summary>
		/// Path returned by OnlineHelp for this form; when it is null, IsHelpVisible is false and
		/// panelHelp stays hidden.
		/// </summary>
		private String helpPath;
		private CollapsibleSplitter splitterUserAssistanceWindow;
		private Panel panelTopMargin;
		protected Panel panelLeftMargin;
		private Panel userAssistanceWindow;
		protected fenvatec.Controls.LinkButton linkLabelCancel;
		protected fenvatec.Controls.LinkButton linkLabelApply;
		protected fenvatec.Controls.LinkButton linkLabelOK;
		/// <summary>
		/// Cursor saved when the pointer enters the help button, so that leaving the button
		/// restores it.
		/// </summary>
		private Cursor oldCursor;
		/// <summary>
		/// Width the assistance panel had when it was last hidden, restored when the panel is shown
		/// again; it starts at zero.
		/// </summary>
		private int userAssistanceWindowWidth = 0;
		/// <summary>
		/// Minimum form size with the assistance panel open; a zero width means neither minimum
		/// size has been captured yet.
		/// </summary>
		private System.Drawing.Size minimumSizeUAWVisible = new Size(0, 0);
        protected Panel clientSpace;
		private System.Drawing.Size minimumSizeUAWHidden;
		/// <summary>
		/// When true, Apply is hidden and OK runs OnAction on every item instead of only the
		/// current one.
		/// </summary>
		private bool oneActionForAllItems;

        /// <summary>
        /// Builds a subclass from a suffix added to this class's full name, so "Foo" looks up
        /// "fenvatec.ActionWindow.frmActionWindowFoo" in this assembly. If no such type exists,
        /// CreateInstance returns null and null comes back with no message; the error box appears
        /// only when construction or the cast throws.
        /// </summary>
        public static frmActionWindow CreateActionForm(String name)
        {
            String typeName = "fenvatec.ActionWindow.frmActionWindow" + name;

            try
            {
                return (frmActionWindow)(typeof(frmActionWindow).Assembly.CreateInstance(typeName));
            }
            catch (System.Exception)
            {
            }

            MessageBox.Show(null, String.Format("The creation of the action form {0} failed", typeName), "FENVATEC", MessageBoxButtons.OK, MessageBoxIcon.Error);

			return null;
        }

		/// <summary>
		/// The help path is resolved once, here. All three links are docked to the bottom with a
		/// height of 32 pixels, and their order in Controls sets how they stack.
		/// </summary>
		public frmActionWindow()
		{
			InitializeComponent();
			this.currentItem = 0;
            this.helpPath = OnlineHelp.GetInstance().GetFile(this);

            this.panelHelp.Visible = this.IsHelpVisible;

            this.linkLabelCancel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelCancel_LinkClicked);
            this.linkLabelApply.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelApply_LinkClicked);
            this.linkLabelOK.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelOK_LinkClicked);

			this.linkLabelCancel.Height = 32;
			this.linkLabelCancel.Dock = DockStyle.Bottom;

			this.linkLabelApply.Height = this.linkLabelCancel.Height;
			this.linkLabelApply.Dock = DockStyle.Bottom;

			this.linkLabelOK.Height = this.linkLabelCancel.Height;
			this.linkLabelOK.Dock = DockStyle.Bottom;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindow));
			this.panelHelp = new System.Windows.Forms.Panel();
			this.helpButton = new System.Windows.Forms.PictureBox();
			this.userAssistanceWindow = new System.Windows.Forms.Panel();
			this.splitterUserAssistanceWindow = new NJFLib.Controls.CollapsibleSplitter();
			this.panelTopMargin = new System.Windows.Forms.Panel();
			this.panelLeftMargin = new System.Windows.Forms.Panel();
			this.linkLabelCancel = new fenvatec.Controls.LinkButton();
			this.linkLabelApply = new fenvatec.Controls.LinkButton();
			this.linkLabelOK = new fenvatec.Controls.LinkButton();
			this.clientSpace = new System.Windows.Forms.Panel();
			this.panelHelp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.helpButton)).BeginInit();
			this.SuspendLayout();
			// 
			// panelHelp
			// 
			this.panelHelp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(81)), ((System.Byte)(88)), ((System.Byte)(139)));
			this.panelHelp.Controls.Add(this.helpButton);
			resources.ApplyResources(this.panelHelp, "panelHelp");
			this.panelHelp.Name = "panelHelp";
			// 
			// helpButton
			// 
			resources.ApplyResources(this.helpButton, "helpButton");
			this.helpButton.Name = "helpButton";
			this.helpButton.TabStop = false;
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			this.helpButton.MouseEnter += new System.EventHandler(this.helpButton_MouseEnter);
			this.helpButton.MouseLeave += new System.EventHandler(this.helpButton_MouseLeave);
			// 
			// userAssistanceWindow
			// 
			this.userAssistanceWindow.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.userAssistanceWindow, "userAssistanceWindow");
			this.userAssistanceWindow.Name = "userAssistanceWindow";
			// 
			// splitterUserAssistanceWindow
			// 
			this.splitterUserAssistanceWindow.AnimationDelay = 20;
			this.splitterUserAssistanceWindow.AnimationStep = 20;
			this.splitterUserAssistanceWindow.BackColor = System.Drawing.SystemColors.Control;
			this.splitterUserAssistanceWindow.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.splitterUserAssistanceWindow.ControlToHide = this.userAssistanceWindow;
			resources.ApplyResources(this.splitterUserAssistanceWindow, "splitterUserAssistanceWindow");
			this.splitterUserAssistanceWindow.ExpandParentForm = true;
			this.splitterUserAssistanceWindow.Name = "splitterUserAssistanceWindow";
			this.splitterUserAssistanceWindow.TabStop = false;
			this.splitterUserAssistanceWindow.UseAnimations = false;
			this.splitterUserAssistanceWindow.VisualStyle = NJFLib.Controls.VisualStyles.XP;
			// 
			// panelTopMargin
			// 
			resources.ApplyResources(this.panelTopMargin, "panelTopMargin");
			this.panelTopMargin.Name = "panelTopMargin";
			// 
			// panelLeftMargin
			// 
			resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
			this.panelLeftMargin.Name = "panelLeftMargin";
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.BackColor = System.Drawing.SystemColors.Window;
			this.linkLabelCancel.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
			this.linkLabelCancel.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelCancel.Image")));
			this.linkLabelCancel.Name = "linkLabelCancel";
			// 
			// linkLabelApply
			// 
			this.linkLabelApply.BackColor = System.Drawing.SystemColors.Window;
			this.linkLabelApply.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
			this.linkLabelApply.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelApply.Image")));
			this.linkLabelApply.Name = "linkLabelApply";
			// 
			// linkLabelOK
			// 
			this.linkLabelOK.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
			this.linkLabelOK.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelOK.Image")));
			this.linkLabelOK.Name = "linkLabelOK";
			// 
			// clientSpace
			// 
			resources.ApplyResources(this.clientSpace, "clientSpace");
			this.clientSpace.Name = "clientSpace";
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.clientSpace);
			this.Controls.Add(this.linkLabelOK);
			this.Controls.Add(this.linkLabelApply);
			this.Controls.Add(this.linkLabelCancel);
			this.Controls.Add(this.panelLeftMargin);
			this.Controls.Add(this.panelTopMargin);
			this.Controls.Add(this.splitterUserAssistanceWindow);
			this.Controls.Add(this.userAssistanceWindow);
			this.Controls.Add(this.panelHelp);
			this.Name = "frmActionWindow";
			this.Load += new System.EventHandler(this.frmActionWindow_Load);
			this.panelHelp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.helpButton)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// A single item hides Apply, because there is nothing to step through. The subclass is
		/// then told about all items or only the current one. currentItem is not reset here, and a
		/// null value is stored without any hook being called.
		/// </summary>
		public IBLEItem[] Items
		{
			set 
			{ 
				this.items = value;

				if (this.items != null)
				{
					if (1 == this.items.GetLength(0))
					{
						this.linkLabelApply.Visible = false;
					}

					if (this.oneActionForAllItems)
					{
						OnSelectItems(this.items);
					}
					else
					{
						OnSelectItem(this.CurrentItem);
					}
				}
			}
		}

		/// <summary>
		/// Call this before assigning Items; otherwise the setter has already chosen OnSelectItem
		/// for the first item.
		/// </summary>
		public void SetOneActionForAllItems()
		{
			this.oneActionForAllItems = true;

			this.linkLabelApply.Visible = false;
		}

		/// <summary>
		/// Hooks for subclasses: item selection for per-item and all-items mode, and a callback run
		/// once when validation fails.
		/// </summary>
		protected virtual void OnSelectItem(IBLEItem currentItem) { }
		protected virtual void OnSelectItems(IBLEItem[] items) { }
		protected virtual void OnValidationFailure() { }

		/// <summary>
		/// Returns false only for an IMandatoryControl whose Check fails; every other control
		/// passes.
		/// </summary>
		private bool CheckControl(Control control)
		{
			if (control is IMandatoryControl)
			{
				IMandatoryControl mandatory = (IMandatoryControl)control;

				if (!mandatory.Check())
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Counts failing mandatory controls, recursing into children. A hidden or disabled control
		/// is skipped together with its whole subtree. Example: a visible panel holding two failing
		/// mandatory boxes and one disabled failing box gives 2.
		/// </summary>
		private int CheckControls(Control.ControlCollection controls)
		{
			int nbControlNotMandatory = 0;

			foreach(Control control in controls)
			{
				if (control.Visible && control.Enabled)
				{
					if (control is IMandatoryControl)
					{
						if (!this.CheckControl(control))
						{
							nbControlNotMandatory++;
						}
					}                        

					nbControlNotMandatory += this.CheckControls(control.Controls);
				}
			}

			return nbControlNotMandatory;
		}

		/// <summary>
		/// OnValidationFailure runs once, however many controls failed; OK and Apply act only when
		/// this returns true.
		/// </summary>
		protected virtual bool Check()
		{
			int nbControlNotMandatory = CheckControls(this.Controls);

			if (nbControlNotMandatory > 0)
			{
				OnValidationFailure();
			}

			return (nbControlNotMandatory == 0);
		}

		/// <summary>
		/// Throws when items is null or currentItem is past its end, so callers check items first.
		/// </summary>
		protected IBLEItem CurrentItem
		{ 
			get 
			{ 
				return this.items[this.currentItem]; 
			} 
		}

		/// <summary>
		/// Reflects over the fields of the runtime type and enables each one marked with
		/// RestrictedAccessControl according to the logged user's rights for its Function. The
		/// attribute type must match exactly. A field that is null or not a Control throws, the
		/// exception is swallowed and the field is left as it was. Because Check skips disabled
		/// controls, a control disabled here is also not validated.
		/// </summary>
		public void CheckControlsAccess()
		{
			LoggedUser loggedUser = LoggedUser.GetInstance();

			// browse all fields of current object
			System.Reflection.FieldInfo[] fields = this.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			foreach (System.Reflection.FieldInfo fieldInfo in fields)
			{
				// current field is a control ?
				object[] attributes = fieldInfo.GetCustomAttributes(false);
				if (attributes.Length > 0)
				{
					foreach(object attribute in attributes)
					{
						if (attribute.GetType().Equals(typeof(RestrictedAccessControl)))
						{
							RestrictedAccessControl rac = (RestrictedAccessControl)(attribute);
							try
							{
								((Control)(fieldInfo.GetValue(this))).Enabled = loggedUser.IsAllowedTo(rac.Function);
							}
							catch (System.Exception)
							{
							}
						}
					}
				}
			}
		}

		private void CloseActionForm()
		{
			this.Close();
		}

		/// <summary>
		/// Adds the window unless one of the same type and Name is already present. The help window
		/// is added disabled and any other window enabled. The panel opens only when this window is
		/// its first child. The Closed handler later removes the window.
		/// </summary>
		protected void ShowUserAssistanceWindow(fenvatec.UserAssistanceWindows.UserAssistanceWindow uaw)
		{
			bool found = false;

			foreach(Control control in this.userAssistanceWindow.Controls)
			{
				if (control.GetType().Equals(uaw.GetType()) && (control.Name == uaw.Name))
				{
					found = true;
				}
			}

			if (!found)
			{
				this.userAssistanceWindow.SuspendLayout();

                uaw.Enabled = !uaw.GetType().Equals(typeof(fenvatec.UserAssistanceWindows.frmUserAssistanceWindowHelp));

				uaw.Dock = DockStyle.Fill;

				this.userAssistanceWindow.Controls.Add(uaw);
				uaw.BringToFront();

                if (1 == this.userAssistanceWindow.Controls.Count)
                {
                    this.ToggleUserAssistanceWindow(true);
                }
			
				this.userAssistanceWindow.ResumeLayout();

				uaw.Closed += new fenvatec.UserAssistanceWindows.ClosedHandler(UserAssistanceWindowClosed);
				uaw.Validated += new fenvatec.UserAssistanceWindows.ValidatedHandler(UserAssistanceWindowValidated);
			}
		}

		/// <summary>
		/// The cursor goes back to Hand rather than to the saved cursor, since the pointer is still
		/// over the help button.
		/// </summary>
		private void helpButton_Click(object sender, System.EventArgs e)
		{
				this.Cursor = Cursors.WaitCursor;

                ShowUserAssistanceWindow(new fenvatec.UserAssistanceWindows.frmUserAssistanceWindowHelp(helpPath));

				this.Cursor = Cursors.Hand;
		}

		protected virtual void UserAssistanceWindowValidated(fenvatec.UserAssistanceWindows.UserAssistanceWindow uaw)
		{
		}

		/// <summary>
		/// Unsubscribes first, then removes the first child with the same Name; when the panel
		/// becomes empty, it is collapsed.
		/// </summary>
		private void UserAssistanceWindowClosed(fenvatec.UserAssistanceWindows.UserAssistanceWindow uaw)
		{
			uaw.Closed -= new fenvatec.UserAssistanceWindows.ClosedHandler(UserAssistanceWindowClosed);
			uaw.Validated -= new fenvatec.UserAssistanceWindows.ValidatedHandler(UserAssistanceWindowValidated);

			for(int i=0; i < this.userAssistanceWindow.Controls.Count; i++)
			{
				Control control = this.userAssistanceWindow.Controls[i];

				if (control.Name == uaw.Name)
				{
					this.userAssistanceWindow.Controls.RemoveAt(i);
					break;
				}
			}

			if (this.userAssistanceWindow.Controls.Count == 0)
			{
				this.ToggleUserAssistanceWindow(false);
			}
		}

		/// <summary>
		/// The first call captures both minimum sizes. Example: MinimumSize 400x300, panel 200 wide
		/// and splitter 8 wide give a visible minimum of 608x300. Widths change relative to the
		/// current size, so calls must alternate. Hiding a 900-wide form gives 692, saves 200 and
		/// sets the panel to 0; showing adds 208 again.
		/// </summary>
		public void ToggleUserAssistanceWindow(bool visible)
		{
			if (0 == this.minimumSizeUAWVisible.Width)
			{
				this.minimumSizeUAWHidden = this.MinimumSize;

				Size minimumSizeUAWVisible = this.MinimumSize;

				minimumSizeUAWVisible.Width += this.userAssistanceWindow.Width + this.splitterUserAssistanceWindow.Width;

				this.minimumSizeUAWVisible = minimumSizeUAWVisible;
			}

			if (visible)
			{
				this.splitterUserAssistanceWindow.Visible = true;

				this.userAssistanceWindow.Width = this.userAssistanceWindowWidth;
				this.Width += this.userAssistanceWindow.Width + this.splitterUserAssistanceWindow.Width;

				this.MinimumSize = this.minimumSizeUAWVisible;
			}
			else
			{
				this.MinimumSize = this.minimumSizeUAWHidden;

				this.splitterUserAssistanceWindow.Visible = false;

				this.userAssistanceWindowWidth = this.userAssistanceWindow.Width;
				this.Width -= this.userAssistanceWindowWidth + this.splitterUserAssistanceWindow.Width;
				this.userAssistanceWindow.Width = 0;
			}
		}

		/// <summary>
		/// Wraps the item in a one-element array, which hides Apply, then resets the index to the
		/// first item.
		/// </summary>
		public DialogResult ShowActionForm(IBLEItem item)
		{
			this.Items = new IBLEItem[]{item};
			this.currentItem = 0;

			return this.ShowActionForm();
		}

		/// <summary>
		/// Collapses the assistance panel before showing the form modally; that first hide also
		/// records the panel's designer width for the next show.
		/// </summary>
		public DialogResult ShowActionForm()
		{
			this.ToggleUserAssistanceWindow(false);
			return this.ShowDialog();
		}

		private void CheckFont(Control.ControlCollection controls, System.Drawing.Font font)
		{
			foreach(Control control in controls)
			{
				System.Drawing.FontStyle style = control.Font.Style;

				Font newFont = new Font(font.FontFamily, font.Size, style);

				CheckFont(control.Controls, newFont);
			}
		}

		private void frmActionWindow_Load(object sender, System.EventArgs e)
		{
			Font fontCourier = new Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular);

			CheckFont(this.Controls, fontCourier);
		}

		private void helpButton_MouseEnter(object sender, System.EventArgs e)
		{
			this.oldCursor = this.Cursor;
			this.Cursor = Cursors.Hand;
		}

		private void helpButton_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = this.oldCursor;
		}

		private bool IsHelpVisible
		{
            get 
            { 
                return helpPath != null; 
            }
		}

		/// <summary>
		/// Return true to let OK close the dialog, or false to keep it open. In per-item mode the
		/// item is null when no items were set.
		/// </summary>
		protected virtual bool OnAction(IBLEItem currentItem)
		{
			return true;
		}

		/// <summary>
		/// Looks up the type name plus ".OnApply" in the fenvatec.Resource strings, falling back to
		/// "frmActionWindow.OnApply", with the caption under the key "fenvatec". Example:
		/// frmActionWindowFoo tries "frmActionWindowFoo.OnApply". No box is shown unless both
		/// strings are found.
		/// </summary>
		private void ShowMessageCompleted()
		{
			// optionnal message
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("fenvatec.Resource", this.GetType().Assembly);

			String subName = ".OnApply";
			String methodName = resourceManager.GetString(this.GetType().Name + subName);
			String message = resourceManager.GetString("fenvatec");

			if (null == methodName)
			{
				methodName = resourceManager.GetString(typeof(frmActionWindow).Name + subName);
			}

			if (null != methodName && null != message)
			{
				MessageBox.Show(this, methodName, message, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// In all-items mode, result holds only the last OnAction return, and a false on an earlier
		/// item does not stop the loop. On success, the completion message shows and the form
		/// closes with OK. Any exception is logged and shown, and the form stays open.
		/// </summary>
		private void linkLabelOK_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.Check())
			{
				try
				{
					bool result = false;

					if (this.oneActionForAllItems)
					{
						for (int i=0; i < this.items.Length; i++)
						{
							result = OnAction(this.items[i]);
						}
					}
					else
					{
						if (null != this.items)
						{
							result = OnAction(this.CurrentItem);
						}
						else
						{
							result = OnAction(null);
						}
					}

					if (result)
					{
						this.ShowMessageCompleted();
						CloseActionForm();
						DialogResult = DialogResult.OK;
					}
				}
				catch(System.Runtime.InteropServices.COMException exception)
				{
					log.ErrorFormat("Exception {0}: " + Exception.GetExceptionLocation(exception), exception.Message);
					MessageBox.Show(this, exception.Message, exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch(UMAPILib.UMAPIException exception)
				{
					log.ErrorFormat("Exception {0}: " + Exception.GetExceptionLocation(exception), exception.Message);
					MessageBox.Show(this, exception.Message, exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch(System.Exception exception)
				{
					log.ErrorFormat("Exception {0}: " + Exception.GetExceptionLocation(exception), exception.Message);
					MessageBox.Show(this, exception.Message, exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Acts on the current item and, on success, moves to the next one. Example: with 3 items,
		/// success on the third makes the index 3, equal to the length, so the form closes;
		/// otherwise OnSelectItem prepares the next item.
		/// </summary>
		private void linkLabelApply_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.Check())
			{
				try
				{
					bool result = OnAction(this.CurrentItem);

					this.ShowMessageCompleted();

					if (result)
					{
						this.currentItem++;

						if (this.currentItem == this.items.GetLength(0))
						{
							CloseActionForm();
						}
						else
						{
							OnSelectItem(this.CurrentItem);
						}
					}
				}
				catch (UMAPILib.UMAPIException exception)
				{
					log.ErrorFormat("Exception {0}: " + Exception.GetExceptionLocation(exception), exception.Message);

					MessageBox.Show(this, exception.Message, exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (System.Runtime.InteropServices.COMException exception)
				{
					log.ErrorFormat("Exception {0}: " + Exception.GetExceptionLocation(exception), exception.Message);
					MessageBox.Show(this, exception.Message, exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (System.Exception exception)
				{
					log.ErrorFormat("Exception {0}: " + Exception.GetExceptionLocation(exception), exception.Message);
					MessageBox.Show(this, exception.Message, exception.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Return false to keep the dialog open when Cancel is clicked.
		/// </summary>
		protected virtual bool OnCancel()
		{
			return true;
		}

		private void linkLabelCancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (OnCancel())
			{
				this.CloseActionForm();
			}
		}
	}
}
