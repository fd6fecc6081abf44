/*
 * Edits the short serial and customer name of a BLEEnvironmentLicense item. InitializeComponent
 * builds the layout from resources, OnSelectItem copies the item's values into the two text boxes,
 * and OnAction writes the edited text back through Update.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MibeVio.Log;
using MibeVio.Types;
using MibeVio.Environment;
using MibeVio.Fentelin;
using fenvatec.Controls;

namespace fenvatec.ActionWindow {
	/// <summary>
	/// フォーム
	/// </summary>
	public class frmActionWindowEnvironmentUpdateLicense : frmActionWindow {

		private TextBoxMandatory textBoxMandatoryKey;
		private Label labelKey;
		private Label labelCustomer;
		private TextBoxMandatory textBoxMandatoryCustomer;
		private IContainer components = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public frmActionWindowEnvironmentUpdateLicense() {
			InitializeComponent();
		}

		/// <summary>
		/// リソースのクリーンアップ
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード 
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowEnvironmentUpdateLicense));
			this.textBoxMandatoryKey = new TextBoxMandatory();
			this.textBoxMandatoryCustomer = new TextBoxMandatory();
			this.labelKey = new System.Windows.Forms.Label();
			this.labelCustomer = new System.Windows.Forms.Label();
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
			this.clientSpace.AccessibleDescription = resources.GetString("clientSpace.AccessibleDescription");
			this.clientSpace.AccessibleName = resources.GetString("clientSpace.AccessibleName");
			this.clientSpace.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clientSpace.Anchor")));
			this.clientSpace.AutoScroll = ((bool)(resources.GetObject("clientSpace.AutoScroll")));
			this.clientSpace.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("clientSpace.AutoScrollMargin")));
			this.clientSpace.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("clientSpace.AutoScrollMinSize")));
			this.clientSpace.BackColor = System.Drawing.SystemColors.Window;
			this.clientSpace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("clientSpace.BackgroundImage")));
			this.clientSpace.Controls.Add(this.textBoxMandatoryKey);
			this.clientSpace.Controls.Add(this.textBoxMandatoryCustomer);
			this.clientSpace.Controls.Add(this.labelKey);
			this.clientSpace.Controls.Add(this.labelCustomer);
			this.clientSpace.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("clientSpace.Dock")));
			this.clientSpace.Enabled = ((bool)(resources.GetObject("clientSpace.Enabled")));
			this.clientSpace.Font = ((System.Drawing.Font)(resources.GetObject("clientSpace.Font")));
			this.clientSpace.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clientSpace.ImeMode")));
			this.clientSpace.Location = ((System.Drawing.Point)(resources.GetObject("clientSpace.Location")));
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clientSpace.RightToLeft")));
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
			this.clientSpace.TabIndex = ((int)(resources.GetObject("clientSpace.TabIndex")));
			this.clientSpace.Text = resources.GetString("clientSpace.Text");
			this.clientSpace.Visible = ((bool)(resources.GetObject("clientSpace.Visible")));
			// 
			// textBoxMandatoryKey
			// 
			this.textBoxMandatoryKey.AccessibleDescription = resources.GetString("textBoxMandatoryKey.AccessibleDescription");
			this.textBoxMandatoryKey.AccessibleName = resources.GetString("textBoxMandatoryKey.AccessibleName");
			this.textBoxMandatoryKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryKey.Anchor")));
			this.textBoxMandatoryKey.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryKey.AutoScroll")));
			this.textBoxMandatoryKey.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryKey.AutoScrollMargin")));
			this.textBoxMandatoryKey.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryKey.AutoScrollMinSize")));
			this.textBoxMandatoryKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryKey.BackgroundImage")));
			this.textBoxMandatoryKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryKey.Dock")));
			this.textBoxMandatoryKey.Enabled = ((bool)(resources.GetObject("textBoxMandatoryKey.Enabled")));
			this.textBoxMandatoryKey.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryKey.Font")));
			this.textBoxMandatoryKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryKey.ImeMode")));
			this.textBoxMandatoryKey.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryKey.Location")));
			this.textBoxMandatoryKey.MaxLength = 0;
			this.textBoxMandatoryKey.Name = "textBoxMandatoryKey";
			this.textBoxMandatoryKey.Regex = null;
			this.textBoxMandatoryKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryKey.RightToLeft")));
			this.textBoxMandatoryKey.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryKey.Size")));
			this.textBoxMandatoryKey.TabIndex = ((int)(resources.GetObject("textBoxMandatoryKey.TabIndex")));
			this.textBoxMandatoryKey.Visible = ((bool)(resources.GetObject("textBoxMandatoryKey.Visible")));
			// 
			// textBoxMandatoryCustomer
			// 
			this.textBoxMandatoryCustomer.AccessibleDescription = resources.GetString("textBoxMandatoryCustomer.AccessibleDescription");
			this.textBoxMandatoryCustomer.AccessibleName = resources.GetString("textBoxMandatoryCustomer.AccessibleName");
			this.textBoxMandatoryCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryCustomer.Anchor")));
			this.textBoxMandatoryCustomer.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryCustomer.AutoScroll")));
			this.textBoxMandatoryCustomer.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryCustomer.AutoScrollMargin")));
			this.textBoxMandatoryCustomer.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryCustomer.AutoScrollMinSize")));
			this.textBoxMandatoryCustomer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryCustomer.BackgroundImage")));
			this.textBoxMandatoryCustomer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryCustomer.Dock")));
			this.textBoxMandatoryCustomer.Enabled = ((bool)(resources.GetObject("textBoxMandatoryCustomer.Enabled")));
			this.textBoxMandatoryCustomer.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryCustomer.Font")));
			this.textBoxMandatoryCustomer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryCustomer.ImeMode")));
			this.textBoxMandatoryCustomer.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryCustomer.Location")));
			this.textBoxMandatoryCustomer.MaxLength = 59;
			this.textBoxMandatoryCustomer.Name = "textBoxMandatoryCustomer";
			this.textBoxMandatoryCustomer.Regex = null;
			this.textBoxMandatoryCustomer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryCustomer.RightToLeft")));
			this.textBoxMandatoryCustomer.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryCustomer.Size")));
			this.textBoxMandatoryCustomer.TabIndex = ((int)(resources.GetObject("textBoxMandatoryCustomer.TabIndex")));
			this.textBoxMandatoryCustomer.Visible = ((bool)(resources.GetObject("textBoxMandatoryCustomer.Visible")));
			// 
			// labelKey
			// 
			this.labelKey.AccessibleDescription = resources.GetString("labelKey.AccessibleDescription");
			this.labelKey.AccessibleName = resources.GetString("labelKey.AccessibleName");
			this.labelKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelKey.Anchor")));
			this.labelKey.AutoSize = ((bool)(resources.GetObject("labelKey.AutoSize")));
			this.labelKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelKey.Dock")));
			this.labelKey.Enabled = ((bool)(resources.GetObject("labelKey.Enabled")));
			this.labelKey.Font = ((System.Drawing.Font)(resources.GetObject("labelKey.Font")));
			this.labelKey.Image = ((System.Drawing.Image)(resources.GetObject("labelKey.Image")));
			this.labelKey.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelKey.ImageAlign")));
			this.labelKey.ImageIndex = ((int)(resources.GetObject("labelKey.ImageIndex")));
			this.labelKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelKey.ImeMode")));
			this.labelKey.Location = ((System.Drawing.Point)(resources.GetObject("labelKey.Location")));
			this.labelKey.Name = "labelKey";
			this.labelKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelKey.RightToLeft")));
			this.labelKey.Size = ((System.Drawing.Size)(resources.GetObject("labelKey.Size")));
			this.labelKey.TabIndex = ((int)(resources.GetObject("labelKey.TabIndex")));
			this.labelKey.Text = resources.GetString("labelKey.Text");
			this.labelKey.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelKey.TextAlign")));
			this.labelKey.Visible = ((bool)(resources.GetObject("labelKey.Visible")));
			// 
			// labelCustomer
			// 
			this.labelCustomer.AccessibleDescription = resources.GetString("labelCustomer.AccessibleDescription");
			this.labelCustomer.AccessibleName = resources.GetString("labelCustomer.AccessibleName");
			this.labelCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCustomer.Anchor")));
			this.labelCustomer.AutoSize = ((bool)(resources.GetObject("labelCustomer.AutoSize")));
			this.labelCustomer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCustomer.Dock")));
			this.labelCustomer.Enabled = ((bool)(resources.GetObject("labelCustomer.Enabled")));
			this.labelCustomer.Font = ((System.Drawing.Font)(resources.GetObject("labelCustomer.Font")));
			this.labelCustomer.Image = ((System.Drawing.Image)(resources.GetObject("labelCustomer.Image")));
			this.labelCustomer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomer.ImageAlign")));
			this.labelCustomer.ImageIndex = ((int)(resources.GetObject("labelCustomer.ImageIndex")));
			this.labelCustomer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCustomer.ImeMode")));
			this.labelCustomer.Location = ((System.Drawing.Point)(resources.GetObject("labelCustomer.Location")));
			this.labelCustomer.Name = "labelCustomer";
			this.labelCustomer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCustomer.RightToLeft")));
			this.labelCustomer.Size = ((System.Drawing.Size)(resources.GetObject("labelCustomer.Size")));
			this.labelCustomer.TabIndex = ((int)(resources.GetObject("labelCustomer.TabIndex")));
			this.labelCustomer.Text = resources.GetString("labelCustomer.Text");
			this.labelCustomer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomer.TextAlign")));
			this.labelCustomer.Visible = ((bool)(resources.GetObject("labelCustomer.Visible")));
			// 
			// frmActionWindowEnvironmentUpdateLicense
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.clientSpace);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowEnvironmentUpdateLicense";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Controls.SetChildIndex(this.panelLeftMargin, 0);
			this.Controls.SetChildIndex(this.linkLabelCancel, 0);
			this.Controls.SetChildIndex(this.linkLabelApply, 0);
			this.Controls.SetChildIndex(this.linkLabelOK, 0);
			this.Controls.SetChildIndex(this.clientSpace, 0);
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnSelectItem( IBLEItem item ) {
			// The cast throws InvalidCastException for any item that is not a
			// BLEEnvironmentLicense.
			BLEEnvironmentLicense env = (BLEEnvironmentLicense)item;
			this.textBoxMandatoryKey.Text = (string)env.ShortSerial;
			this.textBoxMandatoryCustomer.Text = (string)env.CustomerName;
		}

		/// <summary>
		/// Update takes the customer name first and the key second, and this always returns true.
		/// </summary>
		protected override bool OnAction( IBLEItem item ) {
			((BLEEnvironmentLicense)item).Update( this.textBoxMandatoryCustomer.Text, this.textBoxMandatoryKey.Text );
			return true;
		}
	}
}
