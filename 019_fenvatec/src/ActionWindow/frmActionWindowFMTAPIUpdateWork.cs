/*
 * Edits one FMTAPI work item. OnSelectItem fills the confirmation label, description, work type
 * box and task list from the selected work, and the user can then add, edit or remove task rows.
 * OnAction writes the description, the type and every non-empty row back to the work. The work
 * type can also be picked in a user-assistance window, whose validated value is copied back into
 * the type box.
 */
namespace fenvatec.ActionWindow
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;
	
	/// <summary>
	/// BLE FMTAPI Update work action Windows. This class is designed to update
	/// a worktype definition in FMTAPI command manager.
	/// </summary>
	public class frmActionWindowFMTAPIUpdateWork : frmActionWindow
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Default format string for the top label.
		/// </summary>
		private string confirmationFormat;

		private System.Windows.Forms.Panel			clientZone;
		private System.Windows.Forms.ListView		listViewTasks;
		private System.Windows.Forms.ColumnHeader	listColumnHeaderName;
		private System.Windows.Forms.Label			labelTasks;
		private System.Windows.Forms.LinkLabel		linkLabelDeleteTask;
		private System.Windows.Forms.LinkLabel		linkLabelCreateTask;
		private System.Windows.Forms.PictureBox		pictureBoxTasks;
		private System.Windows.Forms.Label			labelConfirmation;
		private System.Windows.Forms.LinkLabel linkUAWWorkType;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelDescription;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryType;
		private System.Windows.Forms.Label lblType;

		/// <summary>
		/// Passed to work.Update on every OnAction as its executable name argument.
		/// </summary>
		private const string cszExeName="clint.exe";

		/// <summary>
		/// Constructor
		/// </summary>
		public frmActionWindowFMTAPIUpdateWork()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must run before OnSelectItem overwrites the label, because the designer text is kept
			// here and reused as the format each time an item is selected.
			confirmationFormat=labelConfirmation.Text;
		}

		/// <summary>
		/// Work action overdrive
		/// </summary>
		/// <param name="item">Selected item</param>
		protected override void OnSelectItem (MibeVio.Types.IBLEItem item)
		{
			// The cast throws InvalidCastException if the selected item is any other IBLEItem
			// type.
			MibeVio.FMTAPI.BLEItemFMTAPIWork work=(MibeVio.FMTAPI.BLEItemFMTAPIWork)item;
			
			//First of all, set the label information at the top of the window
			System.Text.StringBuilder s=new System.Text.StringBuilder();
			s.AppendFormat(this.confirmationFormat,work.Name);

			this.labelConfirmation.Text=s.ToString();

			this.textBoxDescription.Text=(string)work.Description;
			this.textBoxMandatoryType.Text=work.WorkType.ToString();

			// Clearing first stops a second selection from appending its tasks to the previous
			// work's rows.
			this.listViewTasks.Items.Clear();
			foreach(MibeVio.FMTAPI.BLEItemFMTAPITask task in work)
			{
				// Each task's Parameters becomes one row's text, which OnAction later reads back
				// as that task.
				this.listViewTasks.Items.Add(task.Parameters);
			}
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
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIUpdateWork));
			this.clientZone = new System.Windows.Forms.Panel();
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.linkUAWWorkType = new System.Windows.Forms.LinkLabel();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxMandatoryType = new fenvatec.Controls.TextBoxMandatory();
			this.lblType = new System.Windows.Forms.Label();
			this.listViewTasks = new System.Windows.Forms.ListView();
			this.listColumnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.labelTasks = new System.Windows.Forms.Label();
			this.linkLabelDeleteTask = new System.Windows.Forms.LinkLabel();
			this.linkLabelCreateTask = new System.Windows.Forms.LinkLabel();
			this.pictureBoxTasks = new System.Windows.Forms.PictureBox();
			this.clientZone.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeftMargin
			// 
			this.panelLeftMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelLeftMargin.Font")));
			this.panelLeftMargin.Name = "panelLeftMargin";
			this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelCancel.Font")));
			this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
			// 
			// linkLabelApply
			// 
			this.linkLabelApply.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApply.Font")));
			this.linkLabelApply.LinkText = resources.GetString("linkLabelApply.LinkText");
			this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
			this.linkLabelApply.Name = "linkLabelApply";
			this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
			// 
			// linkLabelOK
			// 
			this.linkLabelOK.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelOK.Font")));
			this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
			this.linkLabelOK.Name = "linkLabelOK";
			this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
			// 
			// clientSpace
			// 
			this.clientSpace.Location = ((System.Drawing.Point)(resources.GetObject("clientSpace.Location")));
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
			// 
			// clientZone
			// 
			this.clientZone.AccessibleDescription = resources.GetString("clientZone.AccessibleDescription");
			this.clientZone.AccessibleName = resources.GetString("clientZone.AccessibleName");
			this.clientZone.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clientZone.Anchor")));
			this.clientZone.AutoScroll = ((bool)(resources.GetObject("clientZone.AutoScroll")));
			this.clientZone.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("clientZone.AutoScrollMargin")));
			this.clientZone.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("clientZone.AutoScrollMinSize")));
			this.clientZone.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("clientZone.BackgroundImage")));
			this.clientZone.Controls.Add(this.labelConfirmation);
			this.clientZone.Controls.Add(this.linkUAWWorkType);
			this.clientZone.Controls.Add(this.textBoxDescription);
			this.clientZone.Controls.Add(this.labelDescription);
			this.clientZone.Controls.Add(this.textBoxMandatoryType);
			this.clientZone.Controls.Add(this.lblType);
			this.clientZone.Controls.Add(this.listViewTasks);
			this.clientZone.Controls.Add(this.labelTasks);
			this.clientZone.Controls.Add(this.linkLabelDeleteTask);
			this.clientZone.Controls.Add(this.linkLabelCreateTask);
			this.clientZone.Controls.Add(this.pictureBoxTasks);
			this.clientZone.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("clientZone.Dock")));
			this.clientZone.Enabled = ((bool)(resources.GetObject("clientZone.Enabled")));
			this.clientZone.Font = ((System.Drawing.Font)(resources.GetObject("clientZone.Font")));
			this.clientZone.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clientZone.ImeMode")));
			this.clientZone.Location = ((System.Drawing.Point)(resources.GetObject("clientZone.Location")));
			this.clientZone.Name = "clientZone";
			this.clientZone.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clientZone.RightToLeft")));
			this.clientZone.Size = ((System.Drawing.Size)(resources.GetObject("clientZone.Size")));
			this.clientZone.TabIndex = ((int)(resources.GetObject("clientZone.TabIndex")));
			this.clientZone.Text = resources.GetString("clientZone.Text");
			this.clientZone.Visible = ((bool)(resources.GetObject("clientZone.Visible")));
			// 
			// labelConfirmation
			// 
			this.labelConfirmation.AccessibleDescription = resources.GetString("labelConfirmation.AccessibleDescription");
			this.labelConfirmation.AccessibleName = resources.GetString("labelConfirmation.AccessibleName");
			this.labelConfirmation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelConfirmation.Anchor")));
			this.labelConfirmation.AutoSize = ((bool)(resources.GetObject("labelConfirmation.AutoSize")));
			this.labelConfirmation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelConfirmation.Dock")));
			this.labelConfirmation.Enabled = ((bool)(resources.GetObject("labelConfirmation.Enabled")));
			this.labelConfirmation.Font = ((System.Drawing.Font)(resources.GetObject("labelConfirmation.Font")));
			this.labelConfirmation.Image = ((System.Drawing.Image)(resources.GetObject("labelConfirmation.Image")));
			this.labelConfirmation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConfirmation.ImageAlign")));
			this.labelConfirmation.ImageIndex = ((int)(resources.GetObject("labelConfirmation.ImageIndex")));
			this.labelConfirmation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelConfirmation.ImeMode")));
			this.labelConfirmation.Location = ((System.Drawing.Point)(resources.GetObject("labelConfirmation.Location")));
			this.labelConfirmation.Name = "labelConfirmation";
			this.labelConfirmation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelConfirmation.RightToLeft")));
			this.labelConfirmation.Size = ((System.Drawing.Size)(resources.GetObject("labelConfirmation.Size")));
			this.labelConfirmation.TabIndex = ((int)(resources.GetObject("labelConfirmation.TabIndex")));
			this.labelConfirmation.Text = resources.GetString("labelConfirmation.Text");
			this.labelConfirmation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConfirmation.TextAlign")));
			this.labelConfirmation.Visible = ((bool)(resources.GetObject("labelConfirmation.Visible")));
			// 
			// linkUAWWorkType
			// 
			this.linkUAWWorkType.AccessibleDescription = resources.GetString("linkUAWWorkType.AccessibleDescription");
			this.linkUAWWorkType.AccessibleName = resources.GetString("linkUAWWorkType.AccessibleName");
			this.linkUAWWorkType.ActiveLinkColor = System.Drawing.Color.Black;
			this.linkUAWWorkType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkUAWWorkType.Anchor")));
			this.linkUAWWorkType.AutoSize = ((bool)(resources.GetObject("linkUAWWorkType.AutoSize")));
			this.linkUAWWorkType.DisabledLinkColor = System.Drawing.Color.Black;
			this.linkUAWWorkType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkUAWWorkType.Dock")));
			this.linkUAWWorkType.Enabled = ((bool)(resources.GetObject("linkUAWWorkType.Enabled")));
			this.linkUAWWorkType.Font = ((System.Drawing.Font)(resources.GetObject("linkUAWWorkType.Font")));
			this.linkUAWWorkType.Image = ((System.Drawing.Image)(resources.GetObject("linkUAWWorkType.Image")));
			this.linkUAWWorkType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkUAWWorkType.ImageAlign")));
			this.linkUAWWorkType.ImageIndex = ((int)(resources.GetObject("linkUAWWorkType.ImageIndex")));
			this.linkUAWWorkType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkUAWWorkType.ImeMode")));
			this.linkUAWWorkType.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkUAWWorkType.LinkArea")));
			this.linkUAWWorkType.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkUAWWorkType.LinkColor = System.Drawing.Color.Black;
			this.linkUAWWorkType.Location = ((System.Drawing.Point)(resources.GetObject("linkUAWWorkType.Location")));
			this.linkUAWWorkType.Name = "linkUAWWorkType";
			this.linkUAWWorkType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkUAWWorkType.RightToLeft")));
			this.linkUAWWorkType.Size = ((System.Drawing.Size)(resources.GetObject("linkUAWWorkType.Size")));
			this.linkUAWWorkType.TabIndex = ((int)(resources.GetObject("linkUAWWorkType.TabIndex")));
			this.linkUAWWorkType.TabStop = true;
			this.linkUAWWorkType.Text = resources.GetString("linkUAWWorkType.Text");
			this.linkUAWWorkType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkUAWWorkType.TextAlign")));
			this.linkUAWWorkType.Visible = ((bool)(resources.GetObject("linkUAWWorkType.Visible")));
			this.linkUAWWorkType.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkUAWWorkType.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUAWWorkType_LinkClicked);
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.AccessibleDescription = resources.GetString("textBoxDescription.AccessibleDescription");
			this.textBoxDescription.AccessibleName = resources.GetString("textBoxDescription.AccessibleName");
			this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxDescription.Anchor")));
			this.textBoxDescription.AutoSize = ((bool)(resources.GetObject("textBoxDescription.AutoSize")));
			this.textBoxDescription.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxDescription.BackgroundImage")));
			this.textBoxDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxDescription.Dock")));
			this.textBoxDescription.Enabled = ((bool)(resources.GetObject("textBoxDescription.Enabled")));
			this.textBoxDescription.Font = ((System.Drawing.Font)(resources.GetObject("textBoxDescription.Font")));
			this.textBoxDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxDescription.ImeMode")));
			this.textBoxDescription.Location = ((System.Drawing.Point)(resources.GetObject("textBoxDescription.Location")));
			this.textBoxDescription.MaxLength = ((int)(resources.GetObject("textBoxDescription.MaxLength")));
			this.textBoxDescription.Multiline = ((bool)(resources.GetObject("textBoxDescription.Multiline")));
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.PasswordChar = ((char)(resources.GetObject("textBoxDescription.PasswordChar")));
			this.textBoxDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxDescription.RightToLeft")));
			this.textBoxDescription.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxDescription.ScrollBars")));
			this.textBoxDescription.Size = ((System.Drawing.Size)(resources.GetObject("textBoxDescription.Size")));
			this.textBoxDescription.TabIndex = ((int)(resources.GetObject("textBoxDescription.TabIndex")));
			this.textBoxDescription.Text = resources.GetString("textBoxDescription.Text");
			this.textBoxDescription.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxDescription.TextAlign")));
			this.textBoxDescription.Visible = ((bool)(resources.GetObject("textBoxDescription.Visible")));
			this.textBoxDescription.WordWrap = ((bool)(resources.GetObject("textBoxDescription.WordWrap")));
			// 
			// labelDescription
			// 
			this.labelDescription.AccessibleDescription = resources.GetString("labelDescription.AccessibleDescription");
			this.labelDescription.AccessibleName = resources.GetString("labelDescription.AccessibleName");
			this.labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDescription.Anchor")));
			this.labelDescription.AutoSize = ((bool)(resources.GetObject("labelDescription.AutoSize")));
			this.labelDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDescription.Dock")));
			this.labelDescription.Enabled = ((bool)(resources.GetObject("labelDescription.Enabled")));
			this.labelDescription.Font = ((System.Drawing.Font)(resources.GetObject("labelDescription.Font")));
			this.labelDescription.Image = ((System.Drawing.Image)(resources.GetObject("labelDescription.Image")));
			this.labelDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDescription.ImageAlign")));
			this.labelDescription.ImageIndex = ((int)(resources.GetObject("labelDescription.ImageIndex")));
			this.labelDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDescription.ImeMode")));
			this.labelDescription.Location = ((System.Drawing.Point)(resources.GetObject("labelDescription.Location")));
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDescription.RightToLeft")));
			this.labelDescription.Size = ((System.Drawing.Size)(resources.GetObject("labelDescription.Size")));
			this.labelDescription.TabIndex = ((int)(resources.GetObject("labelDescription.TabIndex")));
			this.labelDescription.Text = resources.GetString("labelDescription.Text");
			this.labelDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDescription.TextAlign")));
			this.labelDescription.Visible = ((bool)(resources.GetObject("labelDescription.Visible")));
			// 
			// textBoxMandatoryType
			// 
			this.textBoxMandatoryType.AccessibleDescription = resources.GetString("textBoxMandatoryType.AccessibleDescription");
			this.textBoxMandatoryType.AccessibleName = resources.GetString("textBoxMandatoryType.AccessibleName");
			this.textBoxMandatoryType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryType.Anchor")));
			this.textBoxMandatoryType.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryType.AutoScroll")));
			this.textBoxMandatoryType.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryType.AutoScrollMargin")));
			this.textBoxMandatoryType.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryType.AutoScrollMinSize")));
			this.textBoxMandatoryType.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryType.BackgroundImage")));
			this.textBoxMandatoryType.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.textBoxMandatoryType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryType.Dock")));
			this.textBoxMandatoryType.Enabled = ((bool)(resources.GetObject("textBoxMandatoryType.Enabled")));
			this.textBoxMandatoryType.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryType.Font")));
			this.textBoxMandatoryType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryType.ImeMode")));
			this.textBoxMandatoryType.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryType.Location")));
			this.textBoxMandatoryType.MaxLength = 0;
			this.textBoxMandatoryType.Name = "textBoxMandatoryType";
			this.textBoxMandatoryType.PasswordChar = '\0';
			this.textBoxMandatoryType.Regex = "[0-9]{1,5}";
			this.textBoxMandatoryType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryType.RightToLeft")));
			this.textBoxMandatoryType.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryType.Size")));
			this.textBoxMandatoryType.TabIndex = ((int)(resources.GetObject("textBoxMandatoryType.TabIndex")));
			this.textBoxMandatoryType.Visible = ((bool)(resources.GetObject("textBoxMandatoryType.Visible")));
			// 
			// lblType
			// 
			this.lblType.AccessibleDescription = resources.GetString("lblType.AccessibleDescription");
			this.lblType.AccessibleName = resources.GetString("lblType.AccessibleName");
			this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblType.Anchor")));
			this.lblType.AutoSize = ((bool)(resources.GetObject("lblType.AutoSize")));
			this.lblType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblType.Dock")));
			this.lblType.Enabled = ((bool)(resources.GetObject("lblType.Enabled")));
			this.lblType.Font = ((System.Drawing.Font)(resources.GetObject("lblType.Font")));
			this.lblType.Image = ((System.Drawing.Image)(resources.GetObject("lblType.Image")));
			this.lblType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblType.ImageAlign")));
			this.lblType.ImageIndex = ((int)(resources.GetObject("lblType.ImageIndex")));
			this.lblType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblType.ImeMode")));
			this.lblType.Location = ((System.Drawing.Point)(resources.GetObject("lblType.Location")));
			this.lblType.Name = "lblType";
			this.lblType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblType.RightToLeft")));
			this.lblType.Size = ((System.Drawing.Size)(resources.GetObject("lblType.Size")));
			this.lblType.TabIndex = ((int)(resources.GetObject("lblType.TabIndex")));
			this.lblType.Text = resources.GetString("lblType.Text");
			this.lblType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblType.TextAlign")));
			this.lblType.Visible = ((bool)(resources.GetObject("lblType.Visible")));
			// 
			// listViewTasks
			// 
			this.listViewTasks.AccessibleDescription = resources.GetString("listViewTasks.AccessibleDescription");
			this.listViewTasks.AccessibleName = resources.GetString("listViewTasks.AccessibleName");
			this.listViewTasks.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.listViewTasks.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewTasks.Alignment")));
			this.listViewTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewTasks.Anchor")));
			this.listViewTasks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewTasks.BackgroundImage")));
			this.listViewTasks.CheckBoxes = true;
			this.listViewTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.listColumnHeaderName});
			this.listViewTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewTasks.Dock")));
			this.listViewTasks.Enabled = ((bool)(resources.GetObject("listViewTasks.Enabled")));
			this.listViewTasks.Font = ((System.Drawing.Font)(resources.GetObject("listViewTasks.Font")));
			this.listViewTasks.FullRowSelect = true;
			this.listViewTasks.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewTasks.ImeMode")));
			this.listViewTasks.LabelEdit = true;
			this.listViewTasks.LabelWrap = ((bool)(resources.GetObject("listViewTasks.LabelWrap")));
			this.listViewTasks.Location = ((System.Drawing.Point)(resources.GetObject("listViewTasks.Location")));
			this.listViewTasks.Name = "listViewTasks";
			this.listViewTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewTasks.RightToLeft")));
			this.listViewTasks.Size = ((System.Drawing.Size)(resources.GetObject("listViewTasks.Size")));
			this.listViewTasks.TabIndex = ((int)(resources.GetObject("listViewTasks.TabIndex")));
			this.listViewTasks.Text = resources.GetString("listViewTasks.Text");
			this.listViewTasks.View = System.Windows.Forms.View.Details;
			this.listViewTasks.Visible = ((bool)(resources.GetObject("listViewTasks.Visible")));
			this.listViewTasks.ItemActivate += new System.EventHandler(this.listViewTasks_ItemActivate);
			this.listViewTasks.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewTasks_BeforeLabelEdit);
			// 
			// listColumnHeaderName
			// 
			this.listColumnHeaderName.Text = resources.GetString("listColumnHeaderName.Text");
			this.listColumnHeaderName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("listColumnHeaderName.TextAlign")));
			this.listColumnHeaderName.Width = ((int)(resources.GetObject("listColumnHeaderName.Width")));

			// 
			// labelTasks
			// 
			this.labelTasks.AccessibleDescription = resources.GetString("labelTasks.AccessibleDescription");
			this.labelTasks.AccessibleName = resources.GetString("labelTasks.AccessibleName");
			this.labelTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelTasks.Anchor")));
			this.labelTasks.AutoSize = ((bool)(resources.GetObject("labelTasks.AutoSize")));
			this.labelTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelTasks.Dock")));
			this.labelTasks.Enabled = ((bool)(resources.GetObject("labelTasks.Enabled")));
			this.labelTasks.Font = ((System.Drawing.Font)(resources.GetObject("labelTasks.Font")));
			this.labelTasks.Image = ((System.Drawing.Image)(resources.GetObject("labelTasks.Image")));
			this.labelTasks.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTasks.ImageAlign")));
			this.labelTasks.ImageIndex = ((int)(resources.GetObject("labelTasks.ImageIndex")));
			this.labelTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelTasks.ImeMode")));
			this.labelTasks.Location = ((System.Drawing.Point)(resources.GetObject("labelTasks.Location")));
			this.labelTasks.Name = "labelTasks";
			this.labelTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelTasks.RightToLeft")));
			this.labelTasks.Size = ((System.Drawing.Size)(resources.GetObject("labelTasks.Size")));
			this.labelTasks.TabIndex = ((int)(resources.GetObject("labelTasks.TabIndex")));
			this.labelTasks.Text = resources.GetString("labelTasks.Text");
			this.labelTasks.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTasks.TextAlign")));
			this.labelTasks.Visible = ((bool)(resources.GetObject("labelTasks.Visible")));
			// 
			// linkLabelDeleteTask
			// 
			this.linkLabelDeleteTask.AccessibleDescription = resources.GetString("linkLabelDeleteTask.AccessibleDescription");
			this.linkLabelDeleteTask.AccessibleName = resources.GetString("linkLabelDeleteTask.AccessibleName");
			this.linkLabelDeleteTask.ActiveLinkColor = System.Drawing.Color.White;
			this.linkLabelDeleteTask.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelDeleteTask.Anchor")));
			this.linkLabelDeleteTask.AutoSize = ((bool)(resources.GetObject("linkLabelDeleteTask.AutoSize")));
			this.linkLabelDeleteTask.BackColor = System.Drawing.SystemColors.Desktop;
			this.linkLabelDeleteTask.DisabledLinkColor = System.Drawing.Color.White;
			this.linkLabelDeleteTask.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelDeleteTask.Dock")));
			this.linkLabelDeleteTask.Enabled = ((bool)(resources.GetObject("linkLabelDeleteTask.Enabled")));
			this.linkLabelDeleteTask.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelDeleteTask.Font")));
			this.linkLabelDeleteTask.ForeColor = System.Drawing.Color.White;
			this.linkLabelDeleteTask.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelDeleteTask.Image")));
			this.linkLabelDeleteTask.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelDeleteTask.ImageAlign")));
			this.linkLabelDeleteTask.ImageIndex = ((int)(resources.GetObject("linkLabelDeleteTask.ImageIndex")));
			this.linkLabelDeleteTask.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelDeleteTask.ImeMode")));
			this.linkLabelDeleteTask.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelDeleteTask.LinkArea")));
			this.linkLabelDeleteTask.LinkColor = System.Drawing.Color.Black;
			this.linkLabelDeleteTask.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelDeleteTask.Location")));
			this.linkLabelDeleteTask.Name = "linkLabelDeleteTask";
			this.linkLabelDeleteTask.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelDeleteTask.RightToLeft")));
			this.linkLabelDeleteTask.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelDeleteTask.Size")));
			this.linkLabelDeleteTask.TabIndex = ((int)(resources.GetObject("linkLabelDeleteTask.TabIndex")));
			this.linkLabelDeleteTask.TabStop = true;
			this.linkLabelDeleteTask.Text = resources.GetString("linkLabelDeleteTask.Text");
			this.linkLabelDeleteTask.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelDeleteTask.TextAlign")));
			this.linkLabelDeleteTask.Visible = ((bool)(resources.GetObject("linkLabelDeleteTask.Visible")));
			this.linkLabelDeleteTask.VisitedLinkColor = System.Drawing.Color.White;
			this.linkLabelDeleteTask.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDeleteTask_LinkClicked);
			// 
			// linkLabelCreateTask
			// 
			this.linkLabelCreateTask.AccessibleDescription = resources.GetString("linkLabelCreateTask.AccessibleDescription");
			this.linkLabelCreateTask.AccessibleName = resources.GetString("linkLabelCreateTask.AccessibleName");
			this.linkLabelCreateTask.ActiveLinkColor = System.Drawing.Color.White;
			this.linkLabelCreateTask.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelCreateTask.Anchor")));
			this.linkLabelCreateTask.AutoSize = ((bool)(resources.GetObject("linkLabelCreateTask.AutoSize")));
			this.linkLabelCreateTask.BackColor = System.Drawing.SystemColors.Desktop;
			this.linkLabelCreateTask.DisabledLinkColor = System.Drawing.Color.White;
			this.linkLabelCreateTask.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelCreateTask.Dock")));
			this.linkLabelCreateTask.Enabled = ((bool)(resources.GetObject("linkLabelCreateTask.Enabled")));
			this.linkLabelCreateTask.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelCreateTask.Font")));
			this.linkLabelCreateTask.ForeColor = System.Drawing.Color.White;
			this.linkLabelCreateTask.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelCreateTask.Image")));
			this.linkLabelCreateTask.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelCreateTask.ImageAlign")));
			this.linkLabelCreateTask.ImageIndex = ((int)(resources.GetObject("linkLabelCreateTask.ImageIndex")));
			this.linkLabelCreateTask.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelCreateTask.ImeMode")));
			this.linkLabelCreateTask.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelCreateTask.LinkArea")));
			this.linkLabelCreateTask.LinkColor = System.Drawing.Color.Black;
			this.linkLabelCreateTask.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCreateTask.Location")));
			this.linkLabelCreateTask.Name = "linkLabelCreateTask";
			this.linkLabelCreateTask.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelCreateTask.RightToLeft")));
			this.linkLabelCreateTask.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCreateTask.Size")));
			this.linkLabelCreateTask.TabIndex = ((int)(resources.GetObject("linkLabelCreateTask.TabIndex")));
			this.linkLabelCreateTask.TabStop = true;
			this.linkLabelCreateTask.Text = resources.GetString("linkLabelCreateTask.Text");
			this.linkLabelCreateTask.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelCreateTask.TextAlign")));
			this.linkLabelCreateTask.Visible = ((bool)(resources.GetObject("linkLabelCreateTask.Visible")));
			this.linkLabelCreateTask.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCreateTask_LinkClicked);
			// 
			// pictureBoxTasks
			// 
			this.pictureBoxTasks.AccessibleDescription = resources.GetString("pictureBoxTasks.AccessibleDescription");
			this.pictureBoxTasks.AccessibleName = resources.GetString("pictureBoxTasks.AccessibleName");
			this.pictureBoxTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBoxTasks.Anchor")));
			this.pictureBoxTasks.BackColor = System.Drawing.SystemColors.Desktop;
			this.pictureBoxTasks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxTasks.BackgroundImage")));
			this.pictureBoxTasks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBoxTasks.Dock")));
			this.pictureBoxTasks.Enabled = ((bool)(resources.GetObject("pictureBoxTasks.Enabled")));
			this.pictureBoxTasks.Font = ((System.Drawing.Font)(resources.GetObject("pictureBoxTasks.Font")));
			this.pictureBoxTasks.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTasks.Image")));
			this.pictureBoxTasks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBoxTasks.ImeMode")));
			this.pictureBoxTasks.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxTasks.Location")));
			this.pictureBoxTasks.Name = "pictureBoxTasks";
			this.pictureBoxTasks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBoxTasks.RightToLeft")));
			this.pictureBoxTasks.Size = ((System.Drawing.Size)(resources.GetObject("pictureBoxTasks.Size")));
			this.pictureBoxTasks.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBoxTasks.SizeMode")));
			this.pictureBoxTasks.TabIndex = ((int)(resources.GetObject("pictureBoxTasks.TabIndex")));
			this.pictureBoxTasks.TabStop = false;
			this.pictureBoxTasks.Text = resources.GetString("pictureBoxTasks.Text");
			this.pictureBoxTasks.Visible = ((bool)(resources.GetObject("pictureBoxTasks.Visible")));
			// 
			// frmActionWindowFMTAPIUpdateWork
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.clientZone);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowFMTAPIUpdateWork";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Resize += new System.EventHandler(this.frmActionWindowFMTAPIUpdateWork_Resize);
			this.Controls.SetChildIndex(this.clientSpace, 0);
			this.Controls.SetChildIndex(this.panelLeftMargin, 0);
			this.Controls.SetChildIndex(this.linkLabelCancel, 0);
			this.Controls.SetChildIndex(this.linkLabelApply, 0);
			this.Controls.SetChildIndex(this.linkLabelOK, 0);
			this.Controls.SetChildIndex(this.clientZone, 0);
			this.clientZone.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Restarts the scan after every removal because RemoveAt shifts later indexes. For
		/// example, with rows 0 and 1 checked, row 0 is removed, the old row 1 becomes row 0, and
		/// the next pass removes it. The loop ends when a full pass finds nothing checked.
		/// </summary>
		private void linkLabelDeleteTask_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			bool mustContinue=true;
			while(mustContinue)
			{
				mustContinue=false;
				for(int i=0;i<listViewTasks.Items.Count;i++)
				{
					if(listViewTasks.Items[i].Checked ) 
					{
						listViewTasks.Items.RemoveAt(i);
						mustContinue=true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Switching to Standard activation stops a click from starting a second edit;
		/// BeforeLabelEdit restores OneClick. If the new empty row is never typed into, OnAction
		/// skips it.
		/// </summary>
		private void linkLabelCreateTask_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListViewItem item=this.listViewTasks.Items.Add("");
			listViewTasks.Activation=ItemActivation.Standard;
			item.BeginEdit();
		}

		/// <summary>
		/// FMTAPI UPDATE WORK Overdrive 
		/// </summary>
		/// <param name="item">Selected item</param>
		protected override bool OnAction (MibeVio.Types.IBLEItem item)
		{
			// Convert.ToInt32 on the type text throws FormatException for non-numeric text, before
			// the task list is touched.
			MibeVio.FMTAPI.BLEItemFMTAPIWork	work=(MibeVio.FMTAPI.BLEItemFMTAPIWork)item;

			//First of all, update the description
			work.Update(this.textBoxDescription.Text,cszExeName,Convert.ToInt32(this.textBoxMandatoryType.Text));

			//Then update the tasks
			work.ClearTaskList();
			// The work's tasks are cleared and rebuilt from the rows in list order.
			foreach(ListViewItem listViewItem in this.listViewTasks.Items)
			{
				// Empty rows, such as a created row that was never edited, add no task.
				if(listViewItem.Text.Length > 0)
					work.AddTask(listViewItem.Text);
			}
			
			// Indicate to the owner that he can proceed with the action 
			return true;
		}

		private void linkUAWWorkType_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			fenvatec.UserAssistanceWindows.frmUserAssistanceWindowFMTAPIWorkType	wndUAWFMTAPIWorkType=new fenvatec.UserAssistanceWindows.frmUserAssistanceWindowFMTAPIWorkType();
			// Falls back to 0 when the type text cannot be converted; the empty catch swallows
			// that failure.
			int worktype=0;
			try
			{
				worktype=Convert.ToInt32(this.textBoxMandatoryType.Text);
			}
			catch
			{
			}
			wndUAWFMTAPIWorkType.WorkType=worktype;
			ShowUserAssistanceWindow(wndUAWFMTAPIWorkType);
		}


		protected override void UserAssistanceWindowValidated (fenvatec.UserAssistanceWindows.UserAssistanceWindow form)
		{
			// Only the work type window is handled; results from any other assistance window are
			// ignored.
			if(form.GetType().Equals(typeof(fenvatec.UserAssistanceWindows.frmUserAssistanceWindowFMTAPIWorkType)))
			{
				int worktype=((fenvatec.UserAssistanceWindows.frmUserAssistanceWindowFMTAPIWorkType)form).WorkType;
				this.textBoxMandatoryType.Text=worktype.ToString();
			}
		}

		private void frmActionWindowFMTAPIUpdateWork_Resize(object sender, System.EventArgs e)
		{
			this.listViewTasks.Top=this.pictureBoxTasks.Top+this.pictureBoxTasks.Height;
			this.listViewTasks.Left=this.pictureBoxTasks.Left;
			this.listViewTasks.Width=this.pictureBoxTasks.Width;

			int	hMargin=5;
			// With OK at Top 400 and the list at Top 100, the height becomes 295. When OK sits
			// above Top + 5, the height is set to 0 rather than a negative value.
			if(this.linkLabelOK.Top>=this.listViewTasks.Top+hMargin)
			{
				this.listViewTasks.Height=this.linkLabelOK.Top-this.listViewTasks.Top-hMargin;
			}
			else
			{
				this.listViewTasks.Height=0;
			}
		}

		private void listViewTasks_ItemActivate(object sender, System.EventArgs e)
		{
			// Standard activation stops a new click from re-triggering this handler while the
			// label is being edited.
			listViewTasks.Activation=ItemActivation.Standard;
			foreach(ListViewItem item in listViewTasks.SelectedItems)
			{
				item.BeginEdit();
			}
		}

		private void listViewTasks_BeforeLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			// Restores one-click activation so a later click on a row starts editing it again.
			listViewTasks.Activation=ItemActivation.OneClick;
		}
	}
}
