/*
 * Edits an existing processing project. When an item is selected, the form builds a confirmation
 * text from the project name, shows the description and type, and fills the family and format
 * lists from the shared BLEFMTAPI instance with the project's current entries preselected. Two
 * hashtables record which Id sits at each list position; OnSelectItem fills them and OnAction
 * reads them back. The type can be typed directly or chosen in a helper window, whose validated
 * value is written back into the text box. OnAction parses the fields and passes them to the
 * project's Update.
 */
using log4net;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using MibeVio.FMTAPI;
using MibeVio.Types;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Description résumée de frmActionWindowFMTAPIUpdateProject.
	/// </summary>
	public class frmActionWindowFMTAPIUpdateProject : frmActionWindow
	{
		private System.Windows.Forms.Panel tabPageAddProjectStep1;
		private System.Windows.Forms.ComboBox comboBoxFamily;
		private System.Windows.Forms.Label labelFamily;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelConfirmation;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private int tabControlMargin = 10;
		/// <summary>
		/// Maps a family combo position to that family's Id. OnSelectItem fills it and OnAction
		/// reads it using the combo's SelectedIndex.
		/// </summary>
		private Hashtable hastableFamilies;
		/// <summary>
		/// Maps a format combo position to that format's Id, stored as int so OnAction can unbox it
		/// with an int cast.
		/// </summary>
		private Hashtable hashtableFormats;
		private BLEFMTAPI BLE;
		private LinkLabel linkLabelProjectType;
		private TextBox textBoxType;
		private Label label1;
		private ComboBox comboBoxFormats;
		private Label label2;
		/// <summary>
		/// Designer text of labelConfirmation, kept as a format template; the project name is its
		/// first argument.
		/// </summary>
		private string confirmationFormat;

		public frmActionWindowFMTAPIUpdateProject()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			// Read before OnSelectItem overwrites the label, so every selection formats from the
			// original template rather than from the previous result.
			confirmationFormat = labelConfirmation.Text;
			ResourceManager resources = new ResourceManager(typeof(frmActionWindowFMTAPIUpdateProject));
			hastableFamilies = new Hashtable();
			hashtableFormats = new Hashtable();
		}

		public int TabControlTop
		{
			get
			{
				// For example, Top 8 plus Height 20 plus the margin of 10 gives 38.
				return labelConfirmation.Top
					+ labelConfirmation.Height
					+ tabControlMargin;
			}
		}

		protected override void OnSelectItem(IBLEItem item)
		{
			BLEItemFMTAPIProject job = (BLEItemFMTAPIProject) item;
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat(this.confirmationFormat, job.Name);
			labelConfirmation.Text = stringBuilder.ToString();

			textBoxDescription.Text = job.Description;
			textBoxType.Text = job.Type.Value.ToString();
			BLE = (BLEFMTAPI)BLEFMTAPI.GetInstance();
			if (BLE.Families != null)
			{
				comboBoxFamily.Items.Clear();
				int i = 0;
				// Stays 0 when no family Id matches the project, so the first entry is selected.
				int ItemSelected = 0;
				foreach (BLEItemFMTAPIFamily family in BLE.Families)
				{
					comboBoxFamily.Items.Add(family.Description);
					// The key i matches the item's combo index because both advance together from
					// 0.
					hastableFamilies[i] = family.Id;
					if (job.Family.Id == family.Id)
					{
						ItemSelected = i;
					}
					i++;
				}
				if (comboBoxFamily.Items.Count > 0)
				{
					comboBoxFamily.SelectedIndex = ItemSelected;
				}
			} // if (BLE.Families != null)
			if (BLE.Formats != null)
			{
				comboBoxFormats.Items.Clear();
				int i = 0;
				int ItemSelected = 0;
				foreach (BLEItemFMTAPIFormat format in BLE.Formats)
				{
					comboBoxFormats.Items.Add(format.Name);
					hashtableFormats[i] = (int) format.Id;
					if (job.Format.Id == format.Id)
					{
						ItemSelected = i;
					}
					i++;
				}
				if (comboBoxFormats.Items.Count > 0)
				{
					comboBoxFormats.SelectedIndex = ItemSelected;
				}
			} // if (BLE.Formats != null)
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

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIUpdateProject));
			this.tabPageAddProjectStep1 = new System.Windows.Forms.Panel();
			this.comboBoxFormats = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.linkLabelProjectType = new System.Windows.Forms.LinkLabel();
			this.textBoxType = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxFamily = new System.Windows.Forms.ComboBox();
			this.labelFamily = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.tabPageAddProjectStep1.SuspendLayout();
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
			// tabPageAddProjectStep1
			//
			this.tabPageAddProjectStep1.AccessibleDescription = resources.GetString("tabPageAddProjectStep1.AccessibleDescription");
			this.tabPageAddProjectStep1.AccessibleName = resources.GetString("tabPageAddProjectStep1.AccessibleName");
			this.tabPageAddProjectStep1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageAddProjectStep1.Anchor")));
			this.tabPageAddProjectStep1.AutoScroll = ((bool)(resources.GetObject("tabPageAddProjectStep1.AutoScroll")));
			this.tabPageAddProjectStep1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageAddProjectStep1.AutoScrollMargin")));
			this.tabPageAddProjectStep1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageAddProjectStep1.AutoScrollMinSize")));
			this.tabPageAddProjectStep1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageAddProjectStep1.BackgroundImage")));
			this.tabPageAddProjectStep1.Controls.Add(this.comboBoxFormats);
			this.tabPageAddProjectStep1.Controls.Add(this.label2);
			this.tabPageAddProjectStep1.Controls.Add(this.linkLabelProjectType);
			this.tabPageAddProjectStep1.Controls.Add(this.textBoxType);
			this.tabPageAddProjectStep1.Controls.Add(this.label1);
			this.tabPageAddProjectStep1.Controls.Add(this.comboBoxFamily);
			this.tabPageAddProjectStep1.Controls.Add(this.labelFamily);
			this.tabPageAddProjectStep1.Controls.Add(this.textBoxDescription);
			this.tabPageAddProjectStep1.Controls.Add(this.labelDescription);
			this.tabPageAddProjectStep1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPageAddProjectStep1.Dock")));
			this.tabPageAddProjectStep1.Enabled = ((bool)(resources.GetObject("tabPageAddProjectStep1.Enabled")));
			this.tabPageAddProjectStep1.Font = ((System.Drawing.Font)(resources.GetObject("tabPageAddProjectStep1.Font")));
			this.tabPageAddProjectStep1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageAddProjectStep1.ImeMode")));
			this.tabPageAddProjectStep1.Location = ((System.Drawing.Point)(resources.GetObject("tabPageAddProjectStep1.Location")));
			this.tabPageAddProjectStep1.Name = "tabPageAddProjectStep1";
			this.tabPageAddProjectStep1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageAddProjectStep1.RightToLeft")));
			this.tabPageAddProjectStep1.Size = ((System.Drawing.Size)(resources.GetObject("tabPageAddProjectStep1.Size")));
			this.tabPageAddProjectStep1.TabIndex = ((int)(resources.GetObject("tabPageAddProjectStep1.TabIndex")));
			this.tabPageAddProjectStep1.Text = resources.GetString("tabPageAddProjectStep1.Text");
			this.tabPageAddProjectStep1.Visible = ((bool)(resources.GetObject("tabPageAddProjectStep1.Visible")));
			//
			// comboBoxFormats
			//
			this.comboBoxFormats.AccessibleDescription = resources.GetString("comboBoxFormats.AccessibleDescription");
			this.comboBoxFormats.AccessibleName = resources.GetString("comboBoxFormats.AccessibleName");
			this.comboBoxFormats.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxFormats.Anchor")));
			this.comboBoxFormats.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxFormats.BackgroundImage")));
			this.comboBoxFormats.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxFormats.Dock")));
			this.comboBoxFormats.Enabled = ((bool)(resources.GetObject("comboBoxFormats.Enabled")));
			this.comboBoxFormats.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxFormats.Font")));
			this.comboBoxFormats.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxFormats.ImeMode")));
			this.comboBoxFormats.IntegralHeight = ((bool)(resources.GetObject("comboBoxFormats.IntegralHeight")));
			this.comboBoxFormats.ItemHeight = ((int)(resources.GetObject("comboBoxFormats.ItemHeight")));
			this.comboBoxFormats.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxFormats.Location")));
			this.comboBoxFormats.MaxDropDownItems = ((int)(resources.GetObject("comboBoxFormats.MaxDropDownItems")));
			this.comboBoxFormats.MaxLength = ((int)(resources.GetObject("comboBoxFormats.MaxLength")));
			this.comboBoxFormats.Name = "comboBoxFormats";
			this.comboBoxFormats.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxFormats.RightToLeft")));
			this.comboBoxFormats.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxFormats.Size")));
			this.comboBoxFormats.TabIndex = ((int)(resources.GetObject("comboBoxFormats.TabIndex")));
			this.comboBoxFormats.Text = resources.GetString("comboBoxFormats.Text");
			this.comboBoxFormats.Visible = ((bool)(resources.GetObject("comboBoxFormats.Visible")));
			//
			// label2
			//
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			//
			// linkLabelProjectType
			//
			this.linkLabelProjectType.AccessibleDescription = resources.GetString("linkLabelProjectType.AccessibleDescription");
			this.linkLabelProjectType.AccessibleName = resources.GetString("linkLabelProjectType.AccessibleName");
			this.linkLabelProjectType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelProjectType.Anchor")));
			this.linkLabelProjectType.AutoSize = ((bool)(resources.GetObject("linkLabelProjectType.AutoSize")));
			this.linkLabelProjectType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelProjectType.Dock")));
			this.linkLabelProjectType.Enabled = ((bool)(resources.GetObject("linkLabelProjectType.Enabled")));
			this.linkLabelProjectType.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelProjectType.Font")));
			this.linkLabelProjectType.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelProjectType.Image")));
			this.linkLabelProjectType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelProjectType.ImageAlign")));
			this.linkLabelProjectType.ImageIndex = ((int)(resources.GetObject("linkLabelProjectType.ImageIndex")));
			this.linkLabelProjectType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelProjectType.ImeMode")));
			this.linkLabelProjectType.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelProjectType.LinkArea")));
			this.linkLabelProjectType.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelProjectType.Location")));
			this.linkLabelProjectType.Name = "linkLabelProjectType";
			this.linkLabelProjectType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelProjectType.RightToLeft")));
			this.linkLabelProjectType.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelProjectType.Size")));
			this.linkLabelProjectType.TabIndex = ((int)(resources.GetObject("linkLabelProjectType.TabIndex")));
			this.linkLabelProjectType.TabStop = true;
			this.linkLabelProjectType.Text = resources.GetString("linkLabelProjectType.Text");
			this.linkLabelProjectType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelProjectType.TextAlign")));
			this.linkLabelProjectType.Visible = ((bool)(resources.GetObject("linkLabelProjectType.Visible")));
			this.linkLabelProjectType.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelProjectType_LinkClicked);
			//
			// textBoxType
			//
			this.textBoxType.AccessibleDescription = resources.GetString("textBoxType.AccessibleDescription");
			this.textBoxType.AccessibleName = resources.GetString("textBoxType.AccessibleName");
			this.textBoxType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxType.Anchor")));
			this.textBoxType.AutoSize = ((bool)(resources.GetObject("textBoxType.AutoSize")));
			this.textBoxType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxType.BackgroundImage")));
			this.textBoxType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxType.Dock")));
			this.textBoxType.Enabled = ((bool)(resources.GetObject("textBoxType.Enabled")));
			this.textBoxType.Font = ((System.Drawing.Font)(resources.GetObject("textBoxType.Font")));
			this.textBoxType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxType.ImeMode")));
			this.textBoxType.Location = ((System.Drawing.Point)(resources.GetObject("textBoxType.Location")));
			this.textBoxType.MaxLength = ((int)(resources.GetObject("textBoxType.MaxLength")));
			this.textBoxType.Multiline = ((bool)(resources.GetObject("textBoxType.Multiline")));
			this.textBoxType.Name = "textBoxType";
			this.textBoxType.PasswordChar = ((char)(resources.GetObject("textBoxType.PasswordChar")));
			this.textBoxType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxType.RightToLeft")));
			this.textBoxType.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxType.ScrollBars")));
			this.textBoxType.Size = ((System.Drawing.Size)(resources.GetObject("textBoxType.Size")));
			this.textBoxType.TabIndex = ((int)(resources.GetObject("textBoxType.TabIndex")));
			this.textBoxType.Text = resources.GetString("textBoxType.Text");
			this.textBoxType.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxType.TextAlign")));
			this.textBoxType.Visible = ((bool)(resources.GetObject("textBoxType.Visible")));
			this.textBoxType.WordWrap = ((bool)(resources.GetObject("textBoxType.WordWrap")));
			//
			// label1
			//
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			//
			// comboBoxFamily
			//
			this.comboBoxFamily.AccessibleDescription = resources.GetString("comboBoxFamily.AccessibleDescription");
			this.comboBoxFamily.AccessibleName = resources.GetString("comboBoxFamily.AccessibleName");
			this.comboBoxFamily.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxFamily.Anchor")));
			this.comboBoxFamily.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxFamily.BackgroundImage")));
			this.comboBoxFamily.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxFamily.Dock")));
			this.comboBoxFamily.Enabled = ((bool)(resources.GetObject("comboBoxFamily.Enabled")));
			this.comboBoxFamily.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxFamily.Font")));
			this.comboBoxFamily.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxFamily.ImeMode")));
			this.comboBoxFamily.IntegralHeight = ((bool)(resources.GetObject("comboBoxFamily.IntegralHeight")));
			this.comboBoxFamily.ItemHeight = ((int)(resources.GetObject("comboBoxFamily.ItemHeight")));
			this.comboBoxFamily.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxFamily.Location")));
			this.comboBoxFamily.MaxDropDownItems = ((int)(resources.GetObject("comboBoxFamily.MaxDropDownItems")));
			this.comboBoxFamily.MaxLength = ((int)(resources.GetObject("comboBoxFamily.MaxLength")));
			this.comboBoxFamily.Name = "comboBoxFamily";
			this.comboBoxFamily.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxFamily.RightToLeft")));
			this.comboBoxFamily.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxFamily.Size")));
			this.comboBoxFamily.TabIndex = ((int)(resources.GetObject("comboBoxFamily.TabIndex")));
			this.comboBoxFamily.Text = resources.GetString("comboBoxFamily.Text");
			this.comboBoxFamily.Visible = ((bool)(resources.GetObject("comboBoxFamily.Visible")));
			//
			// labelFamily
			//
			this.labelFamily.AccessibleDescription = resources.GetString("labelFamily.AccessibleDescription");
			this.labelFamily.AccessibleName = resources.GetString("labelFamily.AccessibleName");
			this.labelFamily.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFamily.Anchor")));
			this.labelFamily.AutoSize = ((bool)(resources.GetObject("labelFamily.AutoSize")));
			this.labelFamily.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFamily.Dock")));
			this.labelFamily.Enabled = ((bool)(resources.GetObject("labelFamily.Enabled")));
			this.labelFamily.Font = ((System.Drawing.Font)(resources.GetObject("labelFamily.Font")));
			this.labelFamily.Image = ((System.Drawing.Image)(resources.GetObject("labelFamily.Image")));
			this.labelFamily.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFamily.ImageAlign")));
			this.labelFamily.ImageIndex = ((int)(resources.GetObject("labelFamily.ImageIndex")));
			this.labelFamily.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFamily.ImeMode")));
			this.labelFamily.Location = ((System.Drawing.Point)(resources.GetObject("labelFamily.Location")));
			this.labelFamily.Name = "labelFamily";
			this.labelFamily.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFamily.RightToLeft")));
			this.labelFamily.Size = ((System.Drawing.Size)(resources.GetObject("labelFamily.Size")));
			this.labelFamily.TabIndex = ((int)(resources.GetObject("labelFamily.TabIndex")));
			this.labelFamily.Text = resources.GetString("labelFamily.Text");
			this.labelFamily.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFamily.TextAlign")));
			this.labelFamily.Visible = ((bool)(resources.GetObject("labelFamily.Visible")));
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
			// frmActionWindowFMTAPIUpdateProject
			//
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.labelConfirmation);
			this.Controls.Add(this.tabPageAddProjectStep1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowFMTAPIUpdateProject";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Controls.SetChildIndex(this.panelLeftMargin, 0);
			this.Controls.SetChildIndex(this.linkLabelCancel, 0);
			this.Controls.SetChildIndex(this.linkLabelApply, 0);
			this.Controls.SetChildIndex(this.linkLabelOK, 0);
			this.Controls.SetChildIndex(this.tabPageAddProjectStep1, 0);
			this.Controls.SetChildIndex(this.labelConfirmation, 0);
			this.tabPageAddProjectStep1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// OnAction.
		/// </summary>
		/// <param name="item"></param>
		protected override bool OnAction(IBLEItem item)
		{
			// Update parameters
			BLEItemFMTAPIProject job = (BLEItemFMTAPIProject)item;

			// Requires OnSelectItem to have filled the maps and left an item selected in each
			// combo.
			int FamilyId = (int) hastableFamilies[comboBoxFamily.SelectedIndex];
			int FormatId = (int) hashtableFormats[comboBoxFormats.SelectedIndex];
			long type = 0;
			// Check value type: an empty box gives 0; text that is not a 32-bit number throws,
			// the message is shown and the project is left as it is.
			if (textBoxType.Text.Length > 0)
			{
				type = Convert.ToInt32(textBoxType.Text);
			}
			// Update project
			job.Update(textBoxDescription.Text, FamilyId, FormatId, type);
			// Done
			return true;
        }

		private void linkLabelProjectType_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Open project type user assistance window
			UserAssistanceWindows.frmUserAssistanceWindowFMTAPIProjectType form = new UserAssistanceWindows.frmUserAssistanceWindowFMTAPIProjectType();

			// Init type
			long type = 0;
			// Uses the same parse as OnAction, so the helper starts at the current type, or at 0
			// when the text is not a number.
			try
			{
				type = Convert.ToInt32(textBoxType.Text);
			}
			catch
			{
			}
			// Set project type value
			form.Type = type;

			// Show user assistance window
			ShowUserAssistanceWindow(form);
		}

		protected override void UserAssistanceWindowValidated(fenvatec.UserAssistanceWindows.UserAssistanceWindow form)
		{
			// Validated project type
			if (form.GetType().Equals(typeof(fenvatec.UserAssistanceWindows.frmUserAssistanceWindowFMTAPIProjectType)))
			{
				// Runs only on an exact type match. The chosen value goes into textBoxType, which
				// OnAction reads later.
				long type = ((fenvatec.UserAssistanceWindows.frmUserAssistanceWindowFMTAPIProjectType) form).Type;
				textBoxType.Text = type.ToString();
			}
		}
	}
  }
