/*
 * A wizard step that shows the XrtDsIni objects it is handed. The caller assigns the array through
 * the write-only XrtDsInis property before the step is shown. OnEnter then rebuilds the list box
 * from that array, and each entry displays through the object's own ToString.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MibeVio.Database;

namespace fenvatec.Wizards
{
	/// <summary>
	/// Summary description for StepXrtDsMigrationWelcome.
	/// </summary>
	public class StepXrtDsMigrationWelcome : Step
	{
		public const string LocalServer = "(local)";
		private System.Windows.Forms.Label labelWizard;
		private System.Windows.Forms.Label labelXrtDsIniFiles;
		private System.Windows.Forms.ListBox listBoxXrtDsIniFiles;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Stays null until XrtDsInis is assigned; OnEnter treats null as an empty list.
		/// </summary>
		private XrtDsIni[] xrtDsInis = null;

		public StepXrtDsMigrationWelcome()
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
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StepXrtDsMigrationWelcome));
			this.labelWizard = new System.Windows.Forms.Label();
			this.labelXrtDsIniFiles = new System.Windows.Forms.Label();
			this.listBoxXrtDsIniFiles = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// labelWizard
			// 
			this.labelWizard.AccessibleDescription = ((string)(resources.GetObject("labelWizard.AccessibleDescription")));
			this.labelWizard.AccessibleName = ((string)(resources.GetObject("labelWizard.AccessibleName")));
			this.labelWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWizard.Anchor")));
			this.labelWizard.AutoSize = ((bool)(resources.GetObject("labelWizard.AutoSize")));
			this.labelWizard.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWizard.Dock")));
			this.labelWizard.Enabled = ((bool)(resources.GetObject("labelWizard.Enabled")));
			this.labelWizard.Font = ((System.Drawing.Font)(resources.GetObject("labelWizard.Font")));
			this.labelWizard.Image = ((System.Drawing.Image)(resources.GetObject("labelWizard.Image")));
			this.labelWizard.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWizard.ImageAlign")));
			this.labelWizard.ImageIndex = ((int)(resources.GetObject("labelWizard.ImageIndex")));
			this.labelWizard.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWizard.ImeMode")));
			this.labelWizard.Location = ((System.Drawing.Point)(resources.GetObject("labelWizard.Location")));
			this.labelWizard.Name = "labelWizard";
			this.labelWizard.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWizard.RightToLeft")));
			this.labelWizard.Size = ((System.Drawing.Size)(resources.GetObject("labelWizard.Size")));
			this.labelWizard.TabIndex = ((int)(resources.GetObject("labelWizard.TabIndex")));
			this.labelWizard.Text = resources.GetString("labelWizard.Text");
			this.labelWizard.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWizard.TextAlign")));
			this.labelWizard.Visible = ((bool)(resources.GetObject("labelWizard.Visible")));
			// 
			// labelXrtDsIniFiles
			// 
			this.labelXrtDsIniFiles.AccessibleDescription = resources.GetString("labelXrtDsIniFiles.AccessibleDescription");
			this.labelXrtDsIniFiles.AccessibleName = resources.GetString("labelXrtDsIniFiles.AccessibleName");
			this.labelXrtDsIniFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelXrtDsIniFiles.Anchor")));
			this.labelXrtDsIniFiles.AutoSize = ((bool)(resources.GetObject("labelXrtDsIniFiles.AutoSize")));
			this.labelXrtDsIniFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelXrtDsIniFiles.Dock")));
			this.labelXrtDsIniFiles.Enabled = ((bool)(resources.GetObject("labelXrtDsIniFiles.Enabled")));
			this.labelXrtDsIniFiles.Font = ((System.Drawing.Font)(resources.GetObject("labelXrtDsIniFiles.Font")));
			this.labelXrtDsIniFiles.Image = ((System.Drawing.Image)(resources.GetObject("labelXrtDsIniFiles.Image")));
			this.labelXrtDsIniFiles.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelXrtDsIniFiles.ImageAlign")));
			this.labelXrtDsIniFiles.ImageIndex = ((int)(resources.GetObject("labelXrtDsIniFiles.ImageIndex")));
			this.labelXrtDsIniFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelXrtDsIniFiles.ImeMode")));
			this.labelXrtDsIniFiles.Location = ((System.Drawing.Point)(resources.GetObject("labelXrtDsIniFiles.Location")));
			this.labelXrtDsIniFiles.Name = "labelXrtDsIniFiles";
			this.labelXrtDsIniFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelXrtDsIniFiles.RightToLeft")));
			this.labelXrtDsIniFiles.Size = ((System.Drawing.Size)(resources.GetObject("labelXrtDsIniFiles.Size")));
			this.labelXrtDsIniFiles.TabIndex = ((int)(resources.GetObject("labelXrtDsIniFiles.TabIndex")));
			this.labelXrtDsIniFiles.Text = resources.GetString("labelXrtDsIniFiles.Text");
			this.labelXrtDsIniFiles.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelXrtDsIniFiles.TextAlign")));
			this.labelXrtDsIniFiles.Visible = ((bool)(resources.GetObject("labelXrtDsIniFiles.Visible")));
			// 
			// listBoxXrtDsIniFiles
			// 
			this.listBoxXrtDsIniFiles.AccessibleDescription = resources.GetString("listBoxXrtDsIniFiles.AccessibleDescription");
			this.listBoxXrtDsIniFiles.AccessibleName = resources.GetString("listBoxXrtDsIniFiles.AccessibleName");
			this.listBoxXrtDsIniFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBoxXrtDsIniFiles.Anchor")));
			this.listBoxXrtDsIniFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBoxXrtDsIniFiles.BackgroundImage")));
			this.listBoxXrtDsIniFiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxXrtDsIniFiles.ColumnWidth = ((int)(resources.GetObject("listBoxXrtDsIniFiles.ColumnWidth")));
			this.listBoxXrtDsIniFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBoxXrtDsIniFiles.Dock")));
			this.listBoxXrtDsIniFiles.Enabled = ((bool)(resources.GetObject("listBoxXrtDsIniFiles.Enabled")));
			this.listBoxXrtDsIniFiles.Font = ((System.Drawing.Font)(resources.GetObject("listBoxXrtDsIniFiles.Font")));
			this.listBoxXrtDsIniFiles.HorizontalExtent = ((int)(resources.GetObject("listBoxXrtDsIniFiles.HorizontalExtent")));
			this.listBoxXrtDsIniFiles.HorizontalScrollbar = ((bool)(resources.GetObject("listBoxXrtDsIniFiles.HorizontalScrollbar")));
			this.listBoxXrtDsIniFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBoxXrtDsIniFiles.ImeMode")));
			this.listBoxXrtDsIniFiles.IntegralHeight = ((bool)(resources.GetObject("listBoxXrtDsIniFiles.IntegralHeight")));
			this.listBoxXrtDsIniFiles.ItemHeight = ((int)(resources.GetObject("listBoxXrtDsIniFiles.ItemHeight")));
			this.listBoxXrtDsIniFiles.Location = ((System.Drawing.Point)(resources.GetObject("listBoxXrtDsIniFiles.Location")));
			this.listBoxXrtDsIniFiles.Name = "listBoxXrtDsIniFiles";
			this.listBoxXrtDsIniFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBoxXrtDsIniFiles.RightToLeft")));
			this.listBoxXrtDsIniFiles.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBoxXrtDsIniFiles.ScrollAlwaysVisible")));
			this.listBoxXrtDsIniFiles.Size = ((System.Drawing.Size)(resources.GetObject("listBoxXrtDsIniFiles.Size")));
			this.listBoxXrtDsIniFiles.TabIndex = ((int)(resources.GetObject("listBoxXrtDsIniFiles.TabIndex")));
			this.listBoxXrtDsIniFiles.Visible = ((bool)(resources.GetObject("listBoxXrtDsIniFiles.Visible")));
			// 
			// StepXrtDsMigrationWelcome
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Caption = resources.GetString("$this.Caption");
			this.Controls.Add(this.listBoxXrtDsIniFiles);
			this.Controls.Add(this.labelXrtDsIniFiles);
			this.Controls.Add(this.labelWizard);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "StepXrtDsMigrationWelcome";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnEnter()
		{
			// Clearing first keeps entries from piling up when the step is entered again.
			this.listBoxXrtDsIniFiles.Items.Clear();
			if (this.xrtDsInis != null)
			{
				foreach (XrtDsIni xrtDsIni in this.xrtDsInis)
				{
					this.listBoxXrtDsIniFiles.Items.Add(xrtDsIni);
				}
			}
		}

		/// <summary>
		/// Stores the array reference only; the list box changes on the next OnEnter, not here.
		/// </summary>
		public XrtDsIni[] XrtDsInis
		{
			set
			{
				this.xrtDsInis = value;
			}
		}

	}
}
