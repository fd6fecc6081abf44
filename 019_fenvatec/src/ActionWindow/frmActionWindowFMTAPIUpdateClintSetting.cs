/*
 * A Windows Forms action window that edits two settings of one BLEItemFMTAPISetting item: a
 * product folder and a semicolon-separated list of script folders. OnSelectItem copies the item's
 * values into the two mandatory text boxes. The two browse links then replace or extend that text
 * from a folder dialog. OnAction hands both texts unchanged to the item's UpdateClintSetting.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MibeVio.FMTAPI;
using MibeVio.Types;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// 単一クライアント用一括制御設定変更アクションの実行ウインドウを表わすクラスです。
	/// </summary>
	public class frmActionWindowFMTAPIUpdateClintSetting : frmActionWindow
	{
		#region 部品
		/// <summary>
		/// ファイルを選択するオープンファイルダイアログです。
		/// </summary>
		private OpenFileDialog openFileDialog;

		/// <summary>
		/// フォルダ参照ダイアログを表示するハイパーテキストです。
		/// </summary>
		protected LinkLabel linkSCRIPT_PATH;

		/// <summary>
		/// フォルダを表わすテキストボックスです。
		/// </summary>
		protected fenvatec.Controls.TextBoxMandatory textBoxSCRIPT_PATH;

		/// <summary>
		/// フォルダを表わすラベルです。
		/// </summary>
		private Label labelSCRIPT_PATH;

		/// <summary>
		/// フォルダ参照ダイアログを表示するハイパーテキストです。
		/// </summary>
		protected LinkLabel linkSCRIPT_PRODUCT;

		/// <summary>
		/// フォルダを表わすテキストボックスです。
		/// </summary>
		protected fenvatec.Controls.TextBoxMandatory textBoxSCRIPT_PRODUCT;

		/// <summary>
		/// フォルダを表わすラベルです。
		/// </summary>
		private Label labelSCRIPT_PRODUCT;

		/// <summary>
		/// デザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#region 生成と消滅
		/// <summary>
		/// 単一クライアント用一括制御設定変更アクションの実行ウインドウの新しいインスタンスを初期化します。
		/// </summary>
		public frmActionWindowFMTAPIUpdateClintSetting() : base()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only when disposing is true; on a finalizer path
			// just the base cleanup runs.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call runs in both cases so the inherited controls are released as well.
			base.Dispose(disposing);
		}
		#endregion

		#region Windows フォーム デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタでこのメソッドの内容を
		/// 変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIUpdateClintSetting));
			this.openFileDialog = new OpenFileDialog();
			this.linkSCRIPT_PATH = new System.Windows.Forms.LinkLabel();
			this.textBoxSCRIPT_PATH = new fenvatec.Controls.TextBoxMandatory();
			this.labelSCRIPT_PATH = new System.Windows.Forms.Label();
			this.linkSCRIPT_PRODUCT = new System.Windows.Forms.LinkLabel();
			this.textBoxSCRIPT_PRODUCT = new fenvatec.Controls.TextBoxMandatory();
			this.labelSCRIPT_PRODUCT = new System.Windows.Forms.Label();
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
			this.clientSpace.Controls.Add(this.linkSCRIPT_PATH);
			this.clientSpace.Controls.Add(this.textBoxSCRIPT_PATH);
			this.clientSpace.Controls.Add(this.labelSCRIPT_PATH);
			this.clientSpace.Controls.Add(this.linkSCRIPT_PRODUCT);
			this.clientSpace.Controls.Add(this.textBoxSCRIPT_PRODUCT);
			this.clientSpace.Controls.Add(this.labelSCRIPT_PRODUCT);
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = resources.GetString("openFileDialog.Filter");
			this.openFileDialog.Title = resources.GetString("openFileDialog.Title");
			// 
			// linkSCRIPT_PATH
			// 
			this.linkSCRIPT_PATH.AccessibleDescription = resources.GetString("linkSCRIPT_PATH.AccessibleDescription");
			this.linkSCRIPT_PATH.AccessibleName = resources.GetString("linkSCRIPT_PATH.AccessibleName");
			this.linkSCRIPT_PATH.ActiveLinkColor = System.Drawing.Color.Black;
			this.linkSCRIPT_PATH.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkSCRIPT_PATH.Anchor")));
			this.linkSCRIPT_PATH.AutoSize = ((bool)(resources.GetObject("linkSCRIPT_PATH.AutoSize")));
			this.linkSCRIPT_PATH.DisabledLinkColor = System.Drawing.Color.Black;
			this.linkSCRIPT_PATH.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkSCRIPT_PATH.Dock")));
			this.linkSCRIPT_PATH.Enabled = ((bool)(resources.GetObject("linkSCRIPT_PATH.Enabled")));
			this.linkSCRIPT_PATH.Font = ((System.Drawing.Font)(resources.GetObject("linkSCRIPT_PATH.Font")));
			this.linkSCRIPT_PATH.Image = ((System.Drawing.Image)(resources.GetObject("linkSCRIPT_PATH.Image")));
			this.linkSCRIPT_PATH.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkSCRIPT_PATH.ImageAlign")));
			this.linkSCRIPT_PATH.ImageIndex = ((int)(resources.GetObject("linkSCRIPT_PATH.ImageIndex")));
			this.linkSCRIPT_PATH.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkSCRIPT_PATH.ImeMode")));
			this.linkSCRIPT_PATH.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkSCRIPT_PATH.LinkArea")));
			this.linkSCRIPT_PATH.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkSCRIPT_PATH.LinkColor = System.Drawing.Color.Black;
			this.linkSCRIPT_PATH.Location = ((System.Drawing.Point)(resources.GetObject("linkSCRIPT_PATH.Location")));
			this.linkSCRIPT_PATH.Name = "linkSCRIPT_PATH";
			this.linkSCRIPT_PATH.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkSCRIPT_PATH.RightToLeft")));
			this.linkSCRIPT_PATH.Size = ((System.Drawing.Size)(resources.GetObject("linkSCRIPT_PATH.Size")));
			this.linkSCRIPT_PATH.TabIndex = ((int)(resources.GetObject("linkSCRIPT_PATH.TabIndex")));
			this.linkSCRIPT_PATH.TabStop = true;
			this.linkSCRIPT_PATH.Text = resources.GetString("linkSCRIPT_PATH.Text");
			this.linkSCRIPT_PATH.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkSCRIPT_PATH.TextAlign")));
			this.linkSCRIPT_PATH.Visible = ((bool)(resources.GetObject("linkSCRIPT_PATH.Visible")));
			this.linkSCRIPT_PATH.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkSCRIPT_PATH.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSCRIPT_PATH_LinkClicked);
			// 
			// textBoxSCRIPT_PATH
			// 
			this.textBoxSCRIPT_PATH.AccessibleDescription = resources.GetString("textBoxSCRIPT_PATH.AccessibleDescription");
			this.textBoxSCRIPT_PATH.AccessibleName = resources.GetString("textBoxSCRIPT_PATH.AccessibleName");
			this.textBoxSCRIPT_PATH.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxSCRIPT_PATH.Anchor")));
			this.textBoxSCRIPT_PATH.AutoScroll = ((bool)(resources.GetObject("textBoxSCRIPT_PATH.AutoScroll")));
			this.textBoxSCRIPT_PATH.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxSCRIPT_PATH.AutoScrollMargin")));
			this.textBoxSCRIPT_PATH.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxSCRIPT_PATH.AutoScrollMinSize")));
			this.textBoxSCRIPT_PATH.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxSCRIPT_PATH.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxSCRIPT_PATH.BackgroundImage")));
			this.textBoxSCRIPT_PATH.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxSCRIPT_PATH.Dock")));
			this.textBoxSCRIPT_PATH.Enabled = ((bool)(resources.GetObject("textBoxSCRIPT_PATH.Enabled")));
			this.textBoxSCRIPT_PATH.Font = ((System.Drawing.Font)(resources.GetObject("textBoxSCRIPT_PATH.Font")));
			this.textBoxSCRIPT_PATH.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxSCRIPT_PATH.ImeMode")));
			this.textBoxSCRIPT_PATH.Location = ((System.Drawing.Point)(resources.GetObject("textBoxSCRIPT_PATH.Location")));
			this.textBoxSCRIPT_PATH.MaxLength = 0;
			this.textBoxSCRIPT_PATH.Name = "textBoxSCRIPT_PATH";
			this.textBoxSCRIPT_PATH.Regex = null;
			this.textBoxSCRIPT_PATH.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxSCRIPT_PATH.RightToLeft")));
			this.textBoxSCRIPT_PATH.Size = ((System.Drawing.Size)(resources.GetObject("textBoxSCRIPT_PATH.Size")));
			this.textBoxSCRIPT_PATH.TabIndex = ((int)(resources.GetObject("textBoxSCRIPT_PATH.TabIndex")));
			this.textBoxSCRIPT_PATH.Visible = ((bool)(resources.GetObject("textBoxSCRIPT_PATH.Visible")));
			// 
			// labelSCRIPT_PATH
			// 
			this.labelSCRIPT_PATH.AccessibleDescription = resources.GetString("labelSCRIPT_PATH.AccessibleDescription");
			this.labelSCRIPT_PATH.AccessibleName = resources.GetString("labelSCRIPT_PATH.AccessibleName");
			this.labelSCRIPT_PATH.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSCRIPT_PATH.Anchor")));
			this.labelSCRIPT_PATH.AutoSize = ((bool)(resources.GetObject("labelSCRIPT_PATH.AutoSize")));
			this.labelSCRIPT_PATH.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSCRIPT_PATH.Dock")));
			this.labelSCRIPT_PATH.Enabled = ((bool)(resources.GetObject("labelSCRIPT_PATH.Enabled")));
			this.labelSCRIPT_PATH.Font = ((System.Drawing.Font)(resources.GetObject("labelSCRIPT_PATH.Font")));
			this.labelSCRIPT_PATH.Image = ((System.Drawing.Image)(resources.GetObject("labelSCRIPT_PATH.Image")));
			this.labelSCRIPT_PATH.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSCRIPT_PATH.ImageAlign")));
			this.labelSCRIPT_PATH.ImageIndex = ((int)(resources.GetObject("labelSCRIPT_PATH.ImageIndex")));
			this.labelSCRIPT_PATH.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSCRIPT_PATH.ImeMode")));
			this.labelSCRIPT_PATH.Location = ((System.Drawing.Point)(resources.GetObject("labelSCRIPT_PATH.Location")));
			this.labelSCRIPT_PATH.Name = "labelSCRIPT_PATH";
			this.labelSCRIPT_PATH.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSCRIPT_PATH.RightToLeft")));
			this.labelSCRIPT_PATH.Size = ((System.Drawing.Size)(resources.GetObject("labelSCRIPT_PATH.Size")));
			this.labelSCRIPT_PATH.TabIndex = ((int)(resources.GetObject("labelSCRIPT_PATH.TabIndex")));
			this.labelSCRIPT_PATH.Text = resources.GetString("labelSCRIPT_PATH.Text");
			this.labelSCRIPT_PATH.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSCRIPT_PATH.TextAlign")));
			this.labelSCRIPT_PATH.Visible = ((bool)(resources.GetObject("labelSCRIPT_PATH.Visible")));
			// 
			// linkSCRIPT_PRODUCT
			// 
			this.linkSCRIPT_PRODUCT.AccessibleDescription = resources.GetString("linkSCRIPT_PRODUCT.AccessibleDescription");
			this.linkSCRIPT_PRODUCT.AccessibleName = resources.GetString("linkSCRIPT_PRODUCT.AccessibleName");
			this.linkSCRIPT_PRODUCT.ActiveLinkColor = System.Drawing.Color.Black;
			this.linkSCRIPT_PRODUCT.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkSCRIPT_PRODUCT.Anchor")));
			this.linkSCRIPT_PRODUCT.AutoSize = ((bool)(resources.GetObject("linkSCRIPT_PRODUCT.AutoSize")));
			this.linkSCRIPT_PRODUCT.DisabledLinkColor = System.Drawing.Color.Black;
			this.linkSCRIPT_PRODUCT.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkSCRIPT_PRODUCT.Dock")));
			this.linkSCRIPT_PRODUCT.Enabled = ((bool)(resources.GetObject("linkSCRIPT_PRODUCT.Enabled")));
			this.linkSCRIPT_PRODUCT.Font = ((System.Drawing.Font)(resources.GetObject("linkSCRIPT_PRODUCT.Font")));
			this.linkSCRIPT_PRODUCT.Image = ((System.Drawing.Image)(resources.GetObject("linkSCRIPT_PRODUCT.Image")));
			this.linkSCRIPT_PRODUCT.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkSCRIPT_PRODUCT.ImageAlign")));
			this.linkSCRIPT_PRODUCT.ImageIndex = ((int)(resources.GetObject("linkSCRIPT_PRODUCT.ImageIndex")));
			this.linkSCRIPT_PRODUCT.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkSCRIPT_PRODUCT.ImeMode")));
			this.linkSCRIPT_PRODUCT.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkSCRIPT_PRODUCT.LinkArea")));
			this.linkSCRIPT_PRODUCT.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkSCRIPT_PRODUCT.LinkColor = System.Drawing.Color.Black;
			this.linkSCRIPT_PRODUCT.Location = ((System.Drawing.Point)(resources.GetObject("linkSCRIPT_PRODUCT.Location")));
			this.linkSCRIPT_PRODUCT.Name = "linkSCRIPT_PRODUCT";
			this.linkSCRIPT_PRODUCT.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkSCRIPT_PRODUCT.RightToLeft")));
			this.linkSCRIPT_PRODUCT.Size = ((System.Drawing.Size)(resources.GetObject("linkSCRIPT_PRODUCT.Size")));
			this.linkSCRIPT_PRODUCT.TabIndex = ((int)(resources.GetObject("linkSCRIPT_PRODUCT.TabIndex")));
			this.linkSCRIPT_PRODUCT.TabStop = true;
			this.linkSCRIPT_PRODUCT.Text = resources.GetString("linkSCRIPT_PRODUCT.Text");
			this.linkSCRIPT_PRODUCT.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkSCRIPT_PRODUCT.TextAlign")));
			this.linkSCRIPT_PRODUCT.Visible = ((bool)(resources.GetObject("linkSCRIPT_PRODUCT.Visible")));
			this.linkSCRIPT_PRODUCT.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkSCRIPT_PRODUCT.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSCRIPT_PRODUCT_LinkClicked);
			// 
			// textBoxSCRIPT_PRODUCT
			// 
			this.textBoxSCRIPT_PRODUCT.AccessibleDescription = resources.GetString("textBoxSCRIPT_PRODUCT.AccessibleDescription");
			this.textBoxSCRIPT_PRODUCT.AccessibleName = resources.GetString("textBoxSCRIPT_PRODUCT.AccessibleName");
			this.textBoxSCRIPT_PRODUCT.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxSCRIPT_PRODUCT.Anchor")));
			this.textBoxSCRIPT_PRODUCT.AutoScroll = ((bool)(resources.GetObject("textBoxSCRIPT_PRODUCT.AutoScroll")));
			this.textBoxSCRIPT_PRODUCT.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxSCRIPT_PRODUCT.AutoScrollMargin")));
			this.textBoxSCRIPT_PRODUCT.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxSCRIPT_PRODUCT.AutoScrollMinSize")));
			this.textBoxSCRIPT_PRODUCT.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxSCRIPT_PRODUCT.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxSCRIPT_PRODUCT.BackgroundImage")));
			this.textBoxSCRIPT_PRODUCT.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxSCRIPT_PRODUCT.Dock")));
			this.textBoxSCRIPT_PRODUCT.Enabled = ((bool)(resources.GetObject("textBoxSCRIPT_PRODUCT.Enabled")));
			this.textBoxSCRIPT_PRODUCT.Font = ((System.Drawing.Font)(resources.GetObject("textBoxSCRIPT_PRODUCT.Font")));
			this.textBoxSCRIPT_PRODUCT.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxSCRIPT_PRODUCT.ImeMode")));
			this.textBoxSCRIPT_PRODUCT.Location = ((System.Drawing.Point)(resources.GetObject("textBoxSCRIPT_PRODUCT.Location")));
			this.textBoxSCRIPT_PRODUCT.MaxLength = 0;
			this.textBoxSCRIPT_PRODUCT.Name = "textBoxSCRIPT_PRODUCT";
			this.textBoxSCRIPT_PRODUCT.Regex = null;
			this.textBoxSCRIPT_PRODUCT.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxSCRIPT_PRODUCT.RightToLeft")));
			this.textBoxSCRIPT_PRODUCT.Size = ((System.Drawing.Size)(resources.GetObject("textBoxSCRIPT_PRODUCT.Size")));
			this.textBoxSCRIPT_PRODUCT.TabIndex = ((int)(resources.GetObject("textBoxSCRIPT_PRODUCT.TabIndex")));
			this.textBoxSCRIPT_PRODUCT.Visible = ((bool)(resources.GetObject("textBoxSCRIPT_PRODUCT.Visible")));
			// 
			// labelSCRIPT_PRODUCT
			// 
			this.labelSCRIPT_PRODUCT.AccessibleDescription = resources.GetString("labelSCRIPT_PRODUCT.AccessibleDescription");
			this.labelSCRIPT_PRODUCT.AccessibleName = resources.GetString("labelSCRIPT_PRODUCT.AccessibleName");
			this.labelSCRIPT_PRODUCT.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSCRIPT_PRODUCT.Anchor")));
			this.labelSCRIPT_PRODUCT.AutoSize = ((bool)(resources.GetObject("labelSCRIPT_PRODUCT.AutoSize")));
			this.labelSCRIPT_PRODUCT.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSCRIPT_PRODUCT.Dock")));
			this.labelSCRIPT_PRODUCT.Enabled = ((bool)(resources.GetObject("labelSCRIPT_PRODUCT.Enabled")));
			this.labelSCRIPT_PRODUCT.Font = ((System.Drawing.Font)(resources.GetObject("labelSCRIPT_PRODUCT.Font")));
			this.labelSCRIPT_PRODUCT.Image = ((System.Drawing.Image)(resources.GetObject("labelSCRIPT_PRODUCT.Image")));
			this.labelSCRIPT_PRODUCT.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSCRIPT_PRODUCT.ImageAlign")));
			this.labelSCRIPT_PRODUCT.ImageIndex = ((int)(resources.GetObject("labelSCRIPT_PRODUCT.ImageIndex")));
			this.labelSCRIPT_PRODUCT.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSCRIPT_PRODUCT.ImeMode")));
			this.labelSCRIPT_PRODUCT.Location = ((System.Drawing.Point)(resources.GetObject("labelSCRIPT_PRODUCT.Location")));
			this.labelSCRIPT_PRODUCT.Name = "labelSCRIPT_PRODUCT";
			this.labelSCRIPT_PRODUCT.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSCRIPT_PRODUCT.RightToLeft")));
			this.labelSCRIPT_PRODUCT.Size = ((System.Drawing.Size)(resources.GetObject("labelSCRIPT_PRODUCT.Size")));
			this.labelSCRIPT_PRODUCT.TabIndex = ((int)(resources.GetObject("labelSCRIPT_PRODUCT.TabIndex")));
			this.labelSCRIPT_PRODUCT.Text = resources.GetString("labelSCRIPT_PRODUCT.Text");
			this.labelSCRIPT_PRODUCT.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSCRIPT_PRODUCT.TextAlign")));
			this.labelSCRIPT_PRODUCT.Visible = ((bool)(resources.GetObject("labelSCRIPT_PRODUCT.Visible")));
			// 
			// frmActionWindowFMTAPIUpdateClintSetting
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
			this.Name = "frmActionWindowFMTAPIUpdateClintSetting";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region イベント
		/// <summary>
		/// アイテムの設定値をテキストボックスに表示します。
		/// </summary>
		/// <param name="item">設定値の取得元のアイテム。</param>
		protected override void OnSelectItem(IBLEItem item)
		{
			// The cast throws InvalidCastException for any other item type, so this window serves
			// BLEItemFMTAPISetting items only.
			BLEItemFMTAPISetting appConfig = (BLEItemFMTAPISetting)item;

            this.textBoxSCRIPT_PRODUCT.Text = appConfig.SCRIPT_PRODUCT;
            // Both boxes are overwritten, so edits left over from a previously selected item are
            // discarded.
            this.textBoxSCRIPT_PATH.Text = appConfig.SCRIPT_PATH;

		}

		/// <summary>
		/// スクリプトの製品フォルダを設定します。
		/// </summary>
		private void linkSCRIPT_PRODUCT_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			fenvatec.Utils.FolderBrowser fb = new fenvatec.Utils.FolderBrowser();
			fb.StartLocation = fenvatec.Utils.FolderBrowser.FolderID.MyComputer;
			// On cancel the box keeps its current text; on OK the chosen folder replaces it.
			if (DialogResult.OK == fb.ShowDialog())
			{
                this.textBoxSCRIPT_PRODUCT.Text = fb.DirectoryPath ;
			}
		}
		/// <summary>
		/// スクリプトのパスにフォルダを追加します。
		/// </summary>
		private void linkSCRIPT_PATH_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			fenvatec.Utils.FolderBrowser fb = new fenvatec.Utils.FolderBrowser();
			fb.StartLocation = fenvatec.Utils.FolderBrowser.FolderID.MyComputer;
            if (DialogResult.OK == fb.ShowDialog())
            {
                // The separator is added only when text already exists, so no leading semicolon
                // appears: "" plus C:\a gives "C:\a", then C:\b gives "C:\a;C:\b". Repeated
                // folders are appended again.
                if (this.textBoxSCRIPT_PATH.Text.Length > 0)
                {
                    this.textBoxSCRIPT_PATH.Text = this.textBoxSCRIPT_PATH.Text + ";";
                }

                this.textBoxSCRIPT_PATH.Text = this.textBoxSCRIPT_PATH.Text + fb.DirectoryPath;
            }
		}
		/// <summary>
		/// アクションを実行します。
		/// </summary>
		/// <param name="item">アクション実行対象とするアイテム。</param>
		/// <returns>アクションの実行に成功した場合は真、失敗した場合は偽。</returns>
		protected override bool OnAction( IBLEItem item)
		{
			((BLEItemFMTAPISetting)item).UpdateClintSetting(this.textBoxSCRIPT_PRODUCT.Text, this.textBoxSCRIPT_PATH.Text);
			// The result is always true; an exception from UpdateClintSetting propagates instead
			// of yielding false.
			return true;
		}
		#endregion
	}
}
