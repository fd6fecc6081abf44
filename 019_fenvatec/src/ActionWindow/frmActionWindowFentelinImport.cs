/*
 * Lets the user choose a source file and loads a table collection from it. Clicking the link label
 * opens an open-file dialog that starts at the text box path. Only a confirmed choice overwrites
 * the text box. OnAction then passes that path to the collection's Import under a wait cursor.
 */
using MibeVio.Fentelin;

namespace fenvatec.ActionWindow
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using MibeVio.Types;

	using fenvatec.Controls;

	public class frmActionWindowFentelinImport : frmActionWindow
	{
		private System.Windows.Forms.OpenFileDialog openFileDialogFile;
		private System.Windows.Forms.Label labelFile;
		private System.Windows.Forms.LinkLabel linkLabelFile;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryFile;

		private System.ComponentModel.IContainer components;

		public frmActionWindowFentelinImport()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFentelinImport));
			this.openFileDialogFile = new System.Windows.Forms.OpenFileDialog();
			this.labelFile = new System.Windows.Forms.Label();
			this.linkLabelFile = new System.Windows.Forms.LinkLabel();
			this.textBoxMandatoryFile = new fenvatec.Controls.TextBoxMandatory();
			this.clientSpace.SuspendLayout();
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
			this.linkLabelApply.Enabled = ((bool)(resources.GetObject("linkLabelApply.Enabled")));
			this.linkLabelApply.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApply.Font")));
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
			this.clientSpace.Controls.Add(this.labelFile);
			this.clientSpace.Controls.Add(this.linkLabelFile);
			this.clientSpace.Controls.Add(this.textBoxMandatoryFile);
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
			// 
			// openFileDialogFile
			// 
			this.openFileDialogFile.Filter = resources.GetString("openFileDialogFile.Filter");
			this.openFileDialogFile.Title = resources.GetString("openFileDialogFile.Title");
			// 
			// labelFile
			// 
			this.labelFile.AccessibleDescription = resources.GetString("labelFile.AccessibleDescription");
			this.labelFile.AccessibleName = resources.GetString("labelFile.AccessibleName");
			this.labelFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFile.Anchor")));
			this.labelFile.AutoSize = ((bool)(resources.GetObject("labelFile.AutoSize")));
			this.labelFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFile.Dock")));
			this.labelFile.Enabled = ((bool)(resources.GetObject("labelFile.Enabled")));
			this.labelFile.Font = ((System.Drawing.Font)(resources.GetObject("labelFile.Font")));
			this.labelFile.Image = ((System.Drawing.Image)(resources.GetObject("labelFile.Image")));
			this.labelFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFile.ImageAlign")));
			this.labelFile.ImageIndex = ((int)(resources.GetObject("labelFile.ImageIndex")));
			this.labelFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFile.ImeMode")));
			this.labelFile.Location = ((System.Drawing.Point)(resources.GetObject("labelFile.Location")));
			this.labelFile.Name = "labelFile";
			this.labelFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFile.RightToLeft")));
			this.labelFile.Size = ((System.Drawing.Size)(resources.GetObject("labelFile.Size")));
			this.labelFile.TabIndex = ((int)(resources.GetObject("labelFile.TabIndex")));
			this.labelFile.Text = resources.GetString("labelFile.Text");
			this.labelFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFile.TextAlign")));
			this.labelFile.Visible = ((bool)(resources.GetObject("labelFile.Visible")));
			// 
			// linkLabelFile
			// 
			this.linkLabelFile.AccessibleDescription = resources.GetString("linkLabelFile.AccessibleDescription");
			this.linkLabelFile.AccessibleName = resources.GetString("linkLabelFile.AccessibleName");
			this.linkLabelFile.ActiveLinkColor = System.Drawing.Color.Black;
			this.linkLabelFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelFile.Anchor")));
			this.linkLabelFile.AutoSize = ((bool)(resources.GetObject("linkLabelFile.AutoSize")));
			this.linkLabelFile.DisabledLinkColor = System.Drawing.Color.Black;
			this.linkLabelFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelFile.Dock")));
			this.linkLabelFile.Enabled = ((bool)(resources.GetObject("linkLabelFile.Enabled")));
			this.linkLabelFile.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelFile.Font")));
			this.linkLabelFile.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelFile.Image")));
			this.linkLabelFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFile.ImageAlign")));
			this.linkLabelFile.ImageIndex = ((int)(resources.GetObject("linkLabelFile.ImageIndex")));
			this.linkLabelFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelFile.ImeMode")));
			this.linkLabelFile.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelFile.LinkArea")));
			this.linkLabelFile.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkLabelFile.LinkColor = System.Drawing.Color.Black;
			this.linkLabelFile.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelFile.Location")));
			this.linkLabelFile.Name = "linkLabelFile";
			this.linkLabelFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelFile.RightToLeft")));
			this.linkLabelFile.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelFile.Size")));
			this.linkLabelFile.TabIndex = ((int)(resources.GetObject("linkLabelFile.TabIndex")));
			this.linkLabelFile.TabStop = true;
			this.linkLabelFile.Text = resources.GetString("linkLabelFile.Text");
			this.linkLabelFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFile.TextAlign")));
			this.linkLabelFile.Visible = ((bool)(resources.GetObject("linkLabelFile.Visible")));
			this.linkLabelFile.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkLabelFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFile_LinkClicked);
			// 
			// textBoxMandatoryFile
			// 
			this.textBoxMandatoryFile.AccessibleDescription = resources.GetString("textBoxMandatoryFile.AccessibleDescription");
			this.textBoxMandatoryFile.AccessibleName = resources.GetString("textBoxMandatoryFile.AccessibleName");
			this.textBoxMandatoryFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryFile.Anchor")));
			this.textBoxMandatoryFile.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryFile.AutoScroll")));
			this.textBoxMandatoryFile.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryFile.AutoScrollMargin")));
			this.textBoxMandatoryFile.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryFile.AutoScrollMinSize")));
			this.textBoxMandatoryFile.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryFile.BackgroundImage")));
			this.textBoxMandatoryFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryFile.Dock")));
			this.textBoxMandatoryFile.Enabled = ((bool)(resources.GetObject("textBoxMandatoryFile.Enabled")));
			this.textBoxMandatoryFile.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryFile.Font")));
			this.textBoxMandatoryFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryFile.ImeMode")));
			this.textBoxMandatoryFile.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryFile.Location")));
			this.textBoxMandatoryFile.MaxLength = 0;
			this.textBoxMandatoryFile.Name = "textBoxMandatoryFile";
			this.textBoxMandatoryFile.Regex = "";
			this.textBoxMandatoryFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryFile.RightToLeft")));
			this.textBoxMandatoryFile.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryFile.Size")));
			this.textBoxMandatoryFile.TabIndex = ((int)(resources.GetObject("textBoxMandatoryFile.TabIndex")));
			this.textBoxMandatoryFile.Visible = ((bool)(resources.GetObject("textBoxMandatoryFile.Visible")));
			// 
			// frmActionWindowFentelinImport
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowFentelinImport";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		protected override bool OnAction(IBLEItem item)
		{					
			// Any item of another type makes this cast throw before the cursor is changed.
			BLEItemFentelinTableCollection cFentelinTable = (BLEItemFentelinTableCollection)item;

			Cursor current_cursor = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			try
			{
				cFentelinTable.Import( this.textBoxMandatoryFile.Text );
			}
			finally
			{
				// Restores the earlier cursor on both success and failure. An exception from
				// Import still propagates, so true means Import returned normally.
				this.Cursor = current_cursor;
			}

			return true;
		}

		private void linkLabelFile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			openFileDialogFile.FileName = this.textBoxMandatoryFile.Text;
			if( DialogResult.OK == openFileDialogFile.ShowDialog() )
			{
				this.textBoxMandatoryFile.Text = openFileDialogFile.FileName;
			}
		}
	}
}
