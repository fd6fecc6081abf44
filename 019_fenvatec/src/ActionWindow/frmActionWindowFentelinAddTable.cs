/*
 * Collects a table name, a description and a list of columns, then creates the table in the
 * collection passed to OnAction and adds each listed column to it. The create link opens a helper
 * window through ShowUserAssistanceWindow. UserAssistanceWindowValidated then adds a row holding
 * the column name and the display text for its type. OnAction turns that display text back into a
 * type by comparing it with the same resource strings, so both sides must build the resource keys
 * the same way. The delete link removes every checked row.
 */
using MibeVio.Fentelin;
using MibeVio.Types;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using fenvatec.UserAssistanceWindows;

namespace fenvatec.ActionWindow
{
    public class
       frmActionWindowFentelinAddTable : frmActionWindow
    {
        private System.Windows.Forms.Label lblName;
        protected fenvatec.Controls.TextBoxMandatory textBoxMandatoryName;
        protected System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.ColumnHeader listColumnHeaderName;
        protected System.Windows.Forms.Label labelColumns;
        protected System.Windows.Forms.LinkLabel linkLabelDeleteTask;
        protected System.Windows.Forms.LinkLabel linkLabelCreateTask;
        protected System.Windows.Forms.PictureBox pictureBoxTasks;
        protected System.Windows.Forms.ListView listViewColumns;
        private System.Windows.Forms.ColumnHeader columnHeaderColumType;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The resource key for a type's display text is this prefix followed by the enum name, for
        /// example "ColumnType." + "INTEGER"; adding and reading back rows both depend on it.
        /// </summary>
        string columnTypePrefix = "ColumnType.";

        public frmActionWindowFentelinAddTable()
        {
            InitializeComponent();
            
            // Each of the two list columns gets half the client width; integer division means a
            // width of 301 gives each column 150.
            int columnWidth = listViewColumns.ClientRectangle.Width / 2;

            listViewColumns.Columns[0].Width = columnWidth;
            listViewColumns.Columns[1].Width = columnWidth;

            // Places the list directly under the task picture box.
            listViewColumns.Top = pictureBoxTasks.Top + pictureBoxTasks.Height;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFentelinAddTable));
            this.lblName = new System.Windows.Forms.Label();
            this.textBoxMandatoryName = new fenvatec.Controls.TextBoxMandatory();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.listViewColumns = new System.Windows.Forms.ListView();
            this.listColumnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderColumType = new System.Windows.Forms.ColumnHeader();
            this.labelColumns = new System.Windows.Forms.Label();
            this.linkLabelDeleteTask = new System.Windows.Forms.LinkLabel();
            this.linkLabelCreateTask = new System.Windows.Forms.LinkLabel();
            this.pictureBoxTasks = new System.Windows.Forms.PictureBox();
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
            this.textBoxMandatoryName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryName.BackgroundImage")));
            this.textBoxMandatoryName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryName.Dock")));
            this.textBoxMandatoryName.Enabled = ((bool)(resources.GetObject("textBoxMandatoryName.Enabled")));
            this.textBoxMandatoryName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryName.Font")));
            this.textBoxMandatoryName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryName.ImeMode")));
            this.textBoxMandatoryName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryName.Location")));
            this.textBoxMandatoryName.MaxLength = 0;
            this.textBoxMandatoryName.Name = "textBoxMandatoryName";
            this.textBoxMandatoryName.Regex = "[a-zA-Z].{0,127}";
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
            // listViewColumns
            // 
            this.listViewColumns.AccessibleDescription = resources.GetString("listViewColumns.AccessibleDescription");
            this.listViewColumns.AccessibleName = resources.GetString("listViewColumns.AccessibleName");
            this.listViewColumns.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewColumns.Alignment")));
            this.listViewColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewColumns.Anchor")));
            this.listViewColumns.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewColumns.BackgroundImage")));
            this.listViewColumns.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewColumns.CheckBoxes = true;
            this.listViewColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.listColumnHeaderName,
                this.columnHeaderColumType});
            this.listViewColumns.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewColumns.Dock")));
            this.listViewColumns.Enabled = ((bool)(resources.GetObject("listViewColumns.Enabled")));
            this.listViewColumns.Font = ((System.Drawing.Font)(resources.GetObject("listViewColumns.Font")));
            this.listViewColumns.FullRowSelect = true;
            this.listViewColumns.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewColumns.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewColumns.ImeMode")));
            this.listViewColumns.LabelEdit = true;
            this.listViewColumns.LabelWrap = ((bool)(resources.GetObject("listViewColumns.LabelWrap")));
            this.listViewColumns.Location = ((System.Drawing.Point)(resources.GetObject("listViewColumns.Location")));
            this.listViewColumns.MultiSelect = false;
            this.listViewColumns.Name = "listViewColumns";
            this.listViewColumns.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewColumns.RightToLeft")));
            this.listViewColumns.Size = ((System.Drawing.Size)(resources.GetObject("listViewColumns.Size")));
            this.listViewColumns.TabIndex = ((int)(resources.GetObject("listViewColumns.TabIndex")));
            this.listViewColumns.Text = resources.GetString("listViewColumns.Text");
            this.listViewColumns.View = System.Windows.Forms.View.Details;
            this.listViewColumns.Visible = ((bool)(resources.GetObject("listViewColumns.Visible")));
            // 
            // listColumnHeaderName
            // 
            this.listColumnHeaderName.Text = resources.GetString("listColumnHeaderName.Text");
            this.listColumnHeaderName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("listColumnHeaderName.TextAlign")));
            this.listColumnHeaderName.Width = ((int)(resources.GetObject("listColumnHeaderName.Width")));
            // 
            // columnHeaderColumType
            // 
            this.columnHeaderColumType.Text = resources.GetString("columnHeaderColumType.Text");
            this.columnHeaderColumType.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderColumType.TextAlign")));
            this.columnHeaderColumType.Width = ((int)(resources.GetObject("columnHeaderColumType.Width")));
            // 
            // labelColumns
            // 
            this.labelColumns.AccessibleDescription = resources.GetString("labelColumns.AccessibleDescription");
            this.labelColumns.AccessibleName = resources.GetString("labelColumns.AccessibleName");
            this.labelColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelColumns.Anchor")));
            this.labelColumns.AutoSize = ((bool)(resources.GetObject("labelColumns.AutoSize")));
            this.labelColumns.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelColumns.Dock")));
            this.labelColumns.Enabled = ((bool)(resources.GetObject("labelColumns.Enabled")));
            this.labelColumns.Font = ((System.Drawing.Font)(resources.GetObject("labelColumns.Font")));
            this.labelColumns.Image = ((System.Drawing.Image)(resources.GetObject("labelColumns.Image")));
            this.labelColumns.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelColumns.ImageAlign")));
            this.labelColumns.ImageIndex = ((int)(resources.GetObject("labelColumns.ImageIndex")));
            this.labelColumns.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelColumns.ImeMode")));
            this.labelColumns.Location = ((System.Drawing.Point)(resources.GetObject("labelColumns.Location")));
            this.labelColumns.Name = "labelColumns";
            this.labelColumns.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelColumns.RightToLeft")));
            this.labelColumns.Size = ((System.Drawing.Size)(resources.GetObject("labelColumns.Size")));
            this.labelColumns.TabIndex = ((int)(resources.GetObject("labelColumns.TabIndex")));
            this.labelColumns.Text = resources.GetString("labelColumns.Text");
            this.labelColumns.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelColumns.TextAlign")));
            this.labelColumns.Visible = ((bool)(resources.GetObject("labelColumns.Visible")));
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
            // frmActionWindowFentelinAddTable
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.listViewColumns);
            this.Controls.Add(this.labelColumns);
            this.Controls.Add(this.linkLabelDeleteTask);
            this.Controls.Add(this.linkLabelCreateTask);
            this.Controls.Add(this.pictureBoxTasks);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.textBoxMandatoryName);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "frmActionWindowFentelinAddTable";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.linkLabelCancel, 0);
            this.Controls.SetChildIndex(this.linkLabelApply, 0);
            this.Controls.SetChildIndex(this.linkLabelOK, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.textBoxDescription, 0);
            this.Controls.SetChildIndex(this.textBoxMandatoryName, 0);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.pictureBoxTasks, 0);
            this.Controls.SetChildIndex(this.linkLabelCreateTask, 0);
            this.Controls.SetChildIndex(this.linkLabelDeleteTask, 0);
            this.Controls.SetChildIndex(this.labelColumns, 0);
            this.Controls.SetChildIndex(this.listViewColumns, 0);
            this.ResumeLayout(false);
        }

        protected override bool OnAction(IBLEItem item)
        {
            // The item must be a BLEItemFentelinTableInfoCollection, or the cast throws
            // InvalidCastException before anything is created.
            BLEItemFentelinTableInfo table =
                ((BLEItemFentelinTableInfoCollection)item).AddTable(
                textBoxMandatoryName.Text,
                textBoxDescription.Text);

            for (int i = 0; i < listViewColumns.Items.Count; i++)
            {
                string columnName = listViewColumns.Items[i].Text;
                ColumnType columnType = ColumnType.CHARACTER;

                ResourceManager resMan = new ResourceManager();

                string characterString = resMan.GetString(columnTypePrefix + ColumnType.CHARACTER.ToString());
                string integerString = resMan.GetString(columnTypePrefix + ColumnType.INTEGER.ToString());

                // Only a row whose text matches the character label becomes CHARACTER; every other
                // text, including one that matches no label, becomes INTEGER.
                if (listViewColumns.Items[i].SubItems[1].Text == characterString)
                {
                    columnType = ColumnType.CHARACTER;
                }
                else
                {
                    columnType = ColumnType.INTEGER;
                }

                table.AddColumn(columnName, columnType);
            }

            // After the table is created, the column list is emptied, so a later apply starts with
            // no columns, while the name and description stay as entered.
            listViewColumns.Items.Clear();

            return true;
        }

        private void linkLabelCreateTask_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmUserAssistanceWindowFentelinAddColumn userAssistanceWindow =
                new frmUserAssistanceWindowFentelinAddColumn();

            ShowUserAssistanceWindow(userAssistanceWindow);
        }

        protected override void UserAssistanceWindowValidated(UserAssistanceWindows.UserAssistanceWindow form)
        {
            if (form.GetType().Equals(typeof(frmUserAssistanceWindowFentelinAddColumn)))
            {
                frmUserAssistanceWindowFentelinAddColumn userAssistanceWindow = (frmUserAssistanceWindowFentelinAddColumn)form;

                // Empty column names add no row.
                if (userAssistanceWindow.ColumnName.Length > 0)
                {
                    ListViewItem lstViewItem = listViewColumns.Items.Add(userAssistanceWindow.ColumnName);

                    ResourceManager resMan = new ResourceManager();

                    string columnType = resMan.GetString(columnTypePrefix + userAssistanceWindow.ColumnType.ToString());

                    lstViewItem.SubItems.Add(columnType);
                }
            }
        }

        private void linkLabelDeleteTask_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each pass removes the first checked row and starts the scan again, because RemoveAt
            // shifts later rows down one index. With rows A, B, C and B, C checked, pass one
            // removes B, pass two removes C (now at index 1), and pass three finds none and ends
            // the loop.
            bool removed = true;

            while (removed)
            {
                removed = false;

                for (int i = 0; i < listViewColumns.Items.Count; i++)
                {
                    if (listViewColumns.Items[i].Checked)
                    {
                        listViewColumns.Items.RemoveAt(i);
                        removed = true;
                        break;
                    }
                }
            }
        }
    }
}
