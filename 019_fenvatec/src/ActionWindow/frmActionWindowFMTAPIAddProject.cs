/*
 * Gathers the fields for a new project under the product handed to OnSelectItem, then submits them
 * through AddProject in OnAction. OnSelectItem must run first. It turns the window title into the
 * confirmation text and fills the family and format lists. For each list position it records in a
 * hashtable the id behind it. OnAction reads those ids back by the selected positions. The type
 * box can be typed into directly or filled from a helper window, whose result returns through
 * UserAssistanceWindowValidated.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using MibeVio.Types;
using MibeVio.FMTAPI;

using fenvatec.UserAssistanceWindows;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIAddProject : frmActionWindow
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelFamily;
		private System.Windows.Forms.Label lblName;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryName;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Panel tabPageAddProjectStep1;
		private System.Windows.Forms.ComboBox comboBoxFamily;
		/// <summary>
		/// Maps each family list position to that family's Id. Keys come from the insertion
		/// counter, so a key matches a list position only because both are filled in the same loop.
		/// </summary>
		private Hashtable hastableFamilies;
		private Hashtable hashtableFormats;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.LinkLabel linkLabelProjectType;
		private System.Windows.Forms.ComboBox comboBoxFormats;
		private System.Windows.Forms.TextBox textBoxType;
		string confirmationFormat;

		public frmActionWindowFMTAPIAddProject()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// Saves the designer title before OnSelectItem overwrites Text, so it can serve as a
			// composite format string with the product description as argument 0.
			confirmationFormat = this.Text;

			hastableFamilies = new Hashtable();
			hashtableFormats = new Hashtable();
		}

		protected override void OnSelectItem(IBLEItem item)
		{
			BLEItemFMTAPIProduct itemCurrent = (BLEItemFMTAPIProduct)item;

			Text = new StringBuilder().AppendFormat(confirmationFormat, itemCurrent.Description).ToString();

			BLEFMTAPI bleFMTAPI = BLEFMTAPI.GetInstance();

			if ( bleFMTAPI.Families != null )
			{
				comboBoxFamily.Items.Clear();
				int i = 0;
				foreach(BLEItemFMTAPIFamily itemFamily in bleFMTAPI.Families)
				{
					comboBoxFamily.Items.Add(itemFamily.Description);
					hastableFamilies[i++] = itemFamily.Id;
				}
				// Selecting the first entry gives OnAction a valid position whenever the list is
				// non-empty.
				if ( comboBoxFamily.Items.Count > 0 )
				{
					comboBoxFamily.SelectedIndex = 0;
				}
			}

			if ( bleFMTAPI.Formats != null )
			{
				comboBoxFormats.Items.Clear();
				int i = 0;
				foreach(BLEItemFMTAPIFormat itemFormat in bleFMTAPI.Formats)
				{
					comboBoxFormats.Items.Add(itemFormat.Name);
					// Cast before storing so that the (int) unboxing in OnAction matches the boxed
					// type.
					hashtableFormats[i++] = (int)itemFormat.Id;
				}
				if ( comboBoxFormats.Items.Count > 0 )
				{
					comboBoxFormats.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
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

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIAddProject));
			this.tabPageAddProjectStep1 = new System.Windows.Forms.Panel();
			this.textBoxType = new System.Windows.Forms.TextBox();
			this.linkLabelProjectType = new System.Windows.Forms.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxFormats = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxFamily = new System.Windows.Forms.ComboBox();
			this.labelFamily = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.textBoxMandatoryName = new fenvatec.Controls.TextBoxMandatory();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.tabPageAddProjectStep1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeftMargin
			// 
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
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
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
			this.tabPageAddProjectStep1.Controls.Add(this.textBoxType);
			this.tabPageAddProjectStep1.Controls.Add(this.linkLabelProjectType);
			this.tabPageAddProjectStep1.Controls.Add(this.label2);
			this.tabPageAddProjectStep1.Controls.Add(this.comboBoxFormats);
			this.tabPageAddProjectStep1.Controls.Add(this.label1);
			this.tabPageAddProjectStep1.Controls.Add(this.comboBoxFamily);
			this.tabPageAddProjectStep1.Controls.Add(this.labelFamily);
			this.tabPageAddProjectStep1.Controls.Add(this.lblName);
			this.tabPageAddProjectStep1.Controls.Add(this.textBoxMandatoryName);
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
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.BackColor = System.Drawing.SystemColors.Window;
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
			// comboBoxFormats
			// 
			this.comboBoxFormats.AccessibleDescription = resources.GetString("comboBoxFormats.AccessibleDescription");
			this.comboBoxFormats.AccessibleName = resources.GetString("comboBoxFormats.AccessibleName");
			this.comboBoxFormats.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxFormats.Anchor")));
			this.comboBoxFormats.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxFormats.BackgroundImage")));
			this.comboBoxFormats.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxFormats.Dock")));
			this.comboBoxFormats.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.BackColor = System.Drawing.SystemColors.Window;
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
			this.comboBoxFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
			// lblName
			// 
			this.lblName.AccessibleDescription = resources.GetString("lblName.AccessibleDescription");
			this.lblName.AccessibleName = resources.GetString("lblName.AccessibleName");
			this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblName.Anchor")));
			this.lblName.AutoSize = ((bool)(resources.GetObject("lblName.AutoSize")));
			this.lblName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblName.Dock")));
			this.lblName.Enabled = ((bool)(resources.GetObject("lblName.Enabled")));
			this.lblName.Font = ((System.Drawing.Font)(resources.GetObject("lblName.Font")));
			this.lblName.Image = ((System.Drawing.Image)(resources.GetObject("lblName.Image")));
			this.lblName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblName.ImageAlign")));
			this.lblName.ImageIndex = ((int)(resources.GetObject("lblName.ImageIndex")));
			this.lblName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblName.ImeMode")));
			this.lblName.Location = ((System.Drawing.Point)(resources.GetObject("lblName.Location")));
			this.lblName.Name = "lblName";
			this.lblName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblName.RightToLeft")));
			this.lblName.Size = ((System.Drawing.Size)(resources.GetObject("lblName.Size")));
			this.lblName.TabIndex = ((int)(resources.GetObject("lblName.TabIndex")));
			this.lblName.Text = resources.GetString("lblName.Text");
			this.lblName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblName.TextAlign")));
			this.lblName.Visible = ((bool)(resources.GetObject("lblName.Visible")));
			// 
			// textBoxMandatoryName
			// 
			this.textBoxMandatoryName.AccessibleDescription = resources.GetString("textBoxMandatoryName.AccessibleDescription");
			this.textBoxMandatoryName.AccessibleName = resources.GetString("textBoxMandatoryName.AccessibleName");
			this.textBoxMandatoryName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryName.Anchor")));
			this.textBoxMandatoryName.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryName.AutoScroll")));
			this.textBoxMandatoryName.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryName.AutoScrollMargin")));
			this.textBoxMandatoryName.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryName.AutoScrollMinSize")));
			this.textBoxMandatoryName.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryName.BackgroundImage")));
			this.textBoxMandatoryName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.textBoxMandatoryName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryName.Dock")));
			this.textBoxMandatoryName.Enabled = ((bool)(resources.GetObject("textBoxMandatoryName.Enabled")));
			this.textBoxMandatoryName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryName.Font")));
			this.textBoxMandatoryName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryName.ImeMode")));
			this.textBoxMandatoryName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryName.Location")));
			this.textBoxMandatoryName.MaxLength = 0;
			this.textBoxMandatoryName.Name = "textBoxMandatoryName";
			this.textBoxMandatoryName.PasswordChar = '\0';
			this.textBoxMandatoryName.Regex = "[a-zA-Z]{0,27}";
			this.textBoxMandatoryName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryName.RightToLeft")));
			this.textBoxMandatoryName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryName.Size")));
			this.textBoxMandatoryName.TabIndex = ((int)(resources.GetObject("textBoxMandatoryName.TabIndex")));
			this.textBoxMandatoryName.Visible = ((bool)(resources.GetObject("textBoxMandatoryName.Visible")));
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
			// frmActionWindowFMTAPIAddProject
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.tabPageAddProjectStep1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowFMTAPIAddProject";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Controls.SetChildIndex(this.panelLeftMargin, 0);
			this.Controls.SetChildIndex(this.clientSpace, 0);
			this.Controls.SetChildIndex(this.linkLabelCancel, 0);
			this.Controls.SetChildIndex(this.linkLabelApply, 0);
			this.Controls.SetChildIndex(this.linkLabelOK, 0);
			this.Controls.SetChildIndex(this.tabPageAddProjectStep1, 0);
			this.tabPageAddProjectStep1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override bool OnAction(IBLEItem currentItem)
		{
			BLEItemFMTAPIProduct itemCurrentProduct = (BLEItemFMTAPIProduct)currentItem;

			// Both lookups need a selected entry. With an empty list SelectedIndex is -1, no key
			// matches, and casting the null result throws.
			int i2 = (int) hastableFamilies[comboBoxFamily.SelectedIndex];
			int i3 = (int) hashtableFormats[comboBoxFormats.SelectedIndex];
			long i4 = 0;
			try
			{
				// Empty or non-numeric text throws, and the exception is swallowed, leaving 0. For
				// example, "42" gives 42 and "" gives 0.
				i4 = Convert.ToInt32(textBoxType.Text);
			}
			catch
			{
			}
			
			itemCurrentProduct.AddProject(textBoxMandatoryName.Text, textBoxDescription.Text, i2, i3, i4);

			return(false);
		}

		private void linkLabelProjectType_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			frmUserAssistanceWindowFMTAPIProjectType w = new frmUserAssistanceWindowFMTAPIProjectType();
			long type = 0;
			try
			{
				// Uses the same parsing as OnAction, so the helper opens with 0 when the box does
				// not hold a number.
				type = Convert.ToInt32(textBoxType.Text);
			}
			catch
			{
			}
			w.Type = type;
			ShowUserAssistanceWindow(w);
		}

		protected override void UserAssistanceWindowValidated(UserAssistanceWindows.UserAssistanceWindow form)
		{
			// Requires an exact type match, so only the project-type helper's result is copied
			// back into the box.
			if(form.GetType().Equals(typeof(frmUserAssistanceWindowFMTAPIProjectType)))
			{
				long type = ((frmUserAssistanceWindowFMTAPIProjectType) form).Type;
				textBoxType.Text = type.ToString();
			}
		}
	}
}
