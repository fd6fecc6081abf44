/*
 * Asks for a new column's name and type. The constructor fills the combo with the localized labels
 * for FIELD and MATERIALID and selects the first one. OnValidation stores the name and maps the
 * combo text back to a ColumnType by comparing it with the FIELD label. Callers read the result
 * through ColumnName and ColumnType.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MibeVio.Fentelin;

namespace fenvatec.UserAssistanceWindows
{
	public class frmUserAssistanceWindowFentelinAddColumn : UserAssistanceWindow
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelColumType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox listBoxColumnType;
		/// <summary>
		/// Keeps "" and FIELD until OnValidation runs.
		/// </summary>
		string columnName = "";
		/// <summary>
		/// Joined with an enum name to form resource keys, for example "ColumnType.FIELD".
		/// </summary>
		string columnTypePrefix="ColumnType.";
		ColumnType columnType = ColumnType.FIELD;

		public frmUserAssistanceWindowFentelinAddColumn()
		{
			InitializeComponent();
			ResourceManager rm = new ResourceManager();
			string cm;
			cm = columnTypePrefix + ColumnType.FIELD.ToString();
			listBoxColumnType.Items.Add(rm.GetString(cm));
			cm = columnTypePrefix + ColumnType.MATERIALID.ToString();
			listBoxColumnType.Items.Add(rm.GetString(cm));
			// The FIELD label, added first, is the default choice.
			listBoxColumnType.Text = (string)listBoxColumnType.Items[0];
			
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmUserAssistanceWindowFentelinAddColumn));
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelColumType = new System.Windows.Forms.Label();
            this.listBoxColumnType = new System.Windows.Forms.ComboBox();
            this.panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = ((System.Drawing.Size)(resources.GetObject("panelTitle.Size")));
            // 
            // pictureBoxValidate
            // 
            this.pictureBoxValidate.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxValidate.Location")));
            this.pictureBoxValidate.Name = "pictureBoxValidate";
            // 
            // panelTitleSep2
            // 
            this.panelTitleSep2.Location = ((System.Drawing.Point)(resources.GetObject("panelTitleSep2.Location")));
            this.panelTitleSep2.Name = "panelTitleSep2";
            // 
            // pictureBoxCancel
            // 
            this.pictureBoxCancel.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxCancel.Location")));
            this.pictureBoxCancel.Name = "pictureBoxCancel";
            // 
            // panelTitleSep1
            // 
            this.panelTitleSep1.Location = ((System.Drawing.Point)(resources.GetObject("panelTitleSep1.Location")));
            this.panelTitleSep1.Name = "panelTitleSep1";
            // 
            // labelName
            // 
            this.labelName.AccessibleDescription = resources.GetString("labelName.AccessibleDescription");
            this.labelName.AccessibleName = resources.GetString("labelName.AccessibleName");
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelName.Anchor")));
            this.labelName.AutoSize = ((bool)(resources.GetObject("labelName.AutoSize")));
            this.labelName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelName.Dock")));
            this.labelName.Enabled = ((bool)(resources.GetObject("labelName.Enabled")));
            this.labelName.Font = ((System.Drawing.Font)(resources.GetObject("labelName.Font")));
            this.labelName.Image = ((System.Drawing.Image)(resources.GetObject("labelName.Image")));
            this.labelName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelName.ImageAlign")));
            this.labelName.ImageIndex = ((int)(resources.GetObject("labelName.ImageIndex")));
            this.labelName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelName.ImeMode")));
            this.labelName.Location = ((System.Drawing.Point)(resources.GetObject("labelName.Location")));
            this.labelName.Name = "labelName";
            this.labelName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelName.RightToLeft")));
            this.labelName.Size = ((System.Drawing.Size)(resources.GetObject("labelName.Size")));
            this.labelName.TabIndex = ((int)(resources.GetObject("labelName.TabIndex")));
            this.labelName.Text = resources.GetString("labelName.Text");
            this.labelName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelName.TextAlign")));
            this.labelName.Visible = ((bool)(resources.GetObject("labelName.Visible")));
            // 
            // textBoxName
            // 
            this.textBoxName.AccessibleDescription = resources.GetString("textBoxName.AccessibleDescription");
            this.textBoxName.AccessibleName = resources.GetString("textBoxName.AccessibleName");
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxName.Anchor")));
            this.textBoxName.AutoSize = ((bool)(resources.GetObject("textBoxName.AutoSize")));
            this.textBoxName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxName.BackgroundImage")));
            this.textBoxName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxName.Dock")));
            this.textBoxName.Enabled = ((bool)(resources.GetObject("textBoxName.Enabled")));
            this.textBoxName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxName.Font")));
            this.textBoxName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxName.ImeMode")));
            this.textBoxName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxName.Location")));
            this.textBoxName.MaxLength = ((int)(resources.GetObject("textBoxName.MaxLength")));
            this.textBoxName.Multiline = ((bool)(resources.GetObject("textBoxName.Multiline")));
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.PasswordChar = ((char)(resources.GetObject("textBoxName.PasswordChar")));
            this.textBoxName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxName.RightToLeft")));
            this.textBoxName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxName.ScrollBars")));
            this.textBoxName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxName.Size")));
            this.textBoxName.TabIndex = ((int)(resources.GetObject("textBoxName.TabIndex")));
            this.textBoxName.Text = resources.GetString("textBoxName.Text");
            this.textBoxName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxName.TextAlign")));
            this.textBoxName.Visible = ((bool)(resources.GetObject("textBoxName.Visible")));
            this.textBoxName.WordWrap = ((bool)(resources.GetObject("textBoxName.WordWrap")));
            // 
            // labelColumType
            // 
            this.labelColumType.AccessibleDescription = resources.GetString("labelColumType.AccessibleDescription");
            this.labelColumType.AccessibleName = resources.GetString("labelColumType.AccessibleName");
            this.labelColumType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelColumType.Anchor")));
            this.labelColumType.AutoSize = ((bool)(resources.GetObject("labelColumType.AutoSize")));
            this.labelColumType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelColumType.Dock")));
            this.labelColumType.Enabled = ((bool)(resources.GetObject("labelColumType.Enabled")));
            this.labelColumType.Font = ((System.Drawing.Font)(resources.GetObject("labelColumType.Font")));
            this.labelColumType.Image = ((System.Drawing.Image)(resources.GetObject("labelColumType.Image")));
            this.labelColumType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelColumType.ImageAlign")));
            this.labelColumType.ImageIndex = ((int)(resources.GetObject("labelColumType.ImageIndex")));
            this.labelColumType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelColumType.ImeMode")));
            this.labelColumType.Location = ((System.Drawing.Point)(resources.GetObject("labelColumType.Location")));
            this.labelColumType.Name = "labelColumType";
            this.labelColumType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelColumType.RightToLeft")));
            this.labelColumType.Size = ((System.Drawing.Size)(resources.GetObject("labelColumType.Size")));
            this.labelColumType.TabIndex = ((int)(resources.GetObject("labelColumType.TabIndex")));
            this.labelColumType.Text = resources.GetString("labelColumType.Text");
            this.labelColumType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelColumType.TextAlign")));
            this.labelColumType.Visible = ((bool)(resources.GetObject("labelColumType.Visible")));
            // 
            // listBoxColumnType
            // 
            this.listBoxColumnType.AccessibleDescription = resources.GetString("listBoxColumnType.AccessibleDescription");
            this.listBoxColumnType.AccessibleName = resources.GetString("listBoxColumnType.AccessibleName");
            this.listBoxColumnType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBoxColumnType.Anchor")));
            this.listBoxColumnType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBoxColumnType.BackgroundImage")));
            this.listBoxColumnType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBoxColumnType.Dock")));
            this.listBoxColumnType.Enabled = ((bool)(resources.GetObject("listBoxColumnType.Enabled")));
            this.listBoxColumnType.Font = ((System.Drawing.Font)(resources.GetObject("listBoxColumnType.Font")));
            this.listBoxColumnType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBoxColumnType.ImeMode")));
            this.listBoxColumnType.IntegralHeight = ((bool)(resources.GetObject("listBoxColumnType.IntegralHeight")));
            this.listBoxColumnType.ItemHeight = ((int)(resources.GetObject("listBoxColumnType.ItemHeight")));
            this.listBoxColumnType.Location = ((System.Drawing.Point)(resources.GetObject("listBoxColumnType.Location")));
            this.listBoxColumnType.MaxDropDownItems = ((int)(resources.GetObject("listBoxColumnType.MaxDropDownItems")));
            this.listBoxColumnType.MaxLength = ((int)(resources.GetObject("listBoxColumnType.MaxLength")));
            this.listBoxColumnType.Name = "listBoxColumnType";
            this.listBoxColumnType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBoxColumnType.RightToLeft")));
            this.listBoxColumnType.Size = ((System.Drawing.Size)(resources.GetObject("listBoxColumnType.Size")));
            this.listBoxColumnType.TabIndex = ((int)(resources.GetObject("listBoxColumnType.TabIndex")));
            this.listBoxColumnType.Text = resources.GetString("listBoxColumnType.Text");
            this.listBoxColumnType.Visible = ((bool)(resources.GetObject("listBoxColumnType.Visible")));
            // 
            // frmUserAssistanceWindowFentelinAddColumn
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.listBoxColumnType);
            this.Controls.Add(this.labelColumType);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "frmUserAssistanceWindowFentelinAddColumn";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Controls.SetChildIndex(this.panelTitle, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.textBoxName, 0);
            this.Controls.SetChildIndex(this.labelColumType, 0);
            this.Controls.SetChildIndex(this.listBoxColumnType, 0);
            this.panelTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		protected override void OnValidation()
		{
			columnName = textBoxName.Text;
			ResourceManager rm = new ResourceManager();
			string cm;
			cm = rm.GetString(columnTypePrefix + ColumnType.FIELD.ToString());
			// Only an exact match with the FIELD label gives FIELD; any other text, including the
			// MATERIALID label, gives MATERIALID.
			if (listBoxColumnType.Text==cm)
			{
				columnType=ColumnType.FIELD;
			}
			else
			{
				columnType = ColumnType.MATERIALID;
			}
		}
		public string ColumnName
		{
			get
			{
				return columnName;
			}
		}
		public ColumnType ColumnType
		{
			get
			{
				return columnType;
			}
		}
	}
}
