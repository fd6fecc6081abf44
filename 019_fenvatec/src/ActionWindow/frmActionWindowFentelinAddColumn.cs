/*
 * Dialog that adds a column to a fentelinding table. The constructor fills the type combo with two
 * localized entries, each looked up as "ColumnType." plus the enum name. OnAction maps the chosen
 * text back to a ColumnType and passes it, with the entered name, to the table info's AddColumn.
 * The name box carries the pattern "[a-zA-Z].{0,127}": a letter followed by up to 127 characters.
 */
namespace fenvatec.ActionWindow
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using fenvatec.Controls;

	/// <summary>
	/// Description résumée de frmActionWindowFentelinAddColumn.
	/// </summary>
	public class frmActionWindowFentelinAddColumn : fenvatec.ActionWindow.frmActionWindow
	{
		private System.Windows.Forms.Label lblName;
		protected TextBoxMandatory textBoxMandatoryName;
		protected System.Windows.Forms.Label labelColumType;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.ComboBox listBoxColumnType;
		/// <summary>
		/// Prefix joined to an enum name to form the resource key for the combo's display text; the
		/// constructor and OnAction must build identical keys, or the comparison in OnAction never
		/// matches.
		/// </summary>
		private string columnTypePrefix = "ColumnType.";
		public frmActionWindowFentelinAddColumn()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			ResourceManager resources = new ResourceManager();
			string key = columnTypePrefix + MibeVio.Fentelin.ColumnType.STRING.ToString();
			this.listBoxColumnType.Items.Add(resources.GetString(key));
			key = columnTypePrefix + MibeVio.Fentelin.ColumnType.NUMBER.ToString();
			this.listBoxColumnType.Items.Add(resources.GetString(key));
			// Preselects the first entry, STRING, so an untouched dialog adds a text column.
			this.listBoxColumnType.Text = (string)listBoxColumnType.Items[0];
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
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
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFentelinAddColumn));
            this.lblName = new System.Windows.Forms.Label();
            this.textBoxMandatoryName = new fenvatec.Controls.TextBoxMandatory();
            this.labelColumType = new System.Windows.Forms.Label();
            this.listBoxColumnType = new System.Windows.Forms.ComboBox();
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
            // frmActionWindowFentelinAddColumn
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.listBoxColumnType);
            this.Controls.Add(this.labelColumType);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.textBoxMandatoryName);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "frmActionWindowFentelinAddColumn";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.linkLabelCancel, 0);
            this.Controls.SetChildIndex(this.linkLabelApply, 0);
            this.Controls.SetChildIndex(this.linkLabelOK, 0);
            this.Controls.SetChildIndex(this.textBoxMandatoryName, 0);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.labelColumType, 0);
            this.Controls.SetChildIndex(this.listBoxColumnType, 0);
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Performs an action on an item
		/// </summary>
		/// <param name="item"></param>
		/// <returns>true if the action succeeds</returns>
		protected override bool OnAction(MibeVio.Types.IBLEItem item)
		{
			MibeVio.Fentelin.BLEItemFentelinTableInfo tableInfo = (MibeVio.Fentelin.BLEItemFentelinTableInfo)item;
			ResourceManager resources = new ResourceManager();
			string str = resources.GetString(columnTypePrefix + MibeVio.Fentelin.ColumnType.STRING.ToString());
			MibeVio.Fentelin.ColumnType columnType = MibeVio.Fentelin.ColumnType.STRING;
			// Matching is by localized display text, so any text other than the STRING entry
			// yields NUMBER.
			if (this.listBoxColumnType.Text == str)
			{
				columnType = MibeVio.Fentelin.ColumnType.STRING;
			}
			else
			{
				columnType = MibeVio.Fentelin.ColumnType.NUMBER;
			}
			tableInfo.AddColumn(this.textBoxMandatoryName.Text, columnType);

			// Always reports success once AddColumn returns.
			return true;
		}
	}
}
