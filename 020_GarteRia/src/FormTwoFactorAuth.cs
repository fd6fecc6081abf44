/*
 * Runs the one-time-code step of a login. The constructor keeps the user, workgroup, session,
 * level, product and component. When the level is "1", it asks UMAPIUser for a new secret and QR
 * image before building the controls, because the layout shows the secret text and decodes the
 * picture. The user types up to six digits, and Enter or OK sends them to TFCVerifyCode. The
 * dialog result becomes OK only when the reply is "1". A wrong code keeps the dialog open with a
 * warning, while an exception from the check sets the result to Cancel.
 */
using System;
using System.Resources;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;

namespace GarteRia
{
	public class FormTwoFactorAuth : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

        private string m_user;
        private string m_workgroup;
        private string m_websession;
        private string m_twofactorauthlevel;
        private string m_secretcode;
        private string m_secretqrcode;
        private string m_product;
        private string m_component;

        private static readonly ILog log = Log.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        private System.Windows.Forms.Panel panelUI;
        private System.Windows.Forms.Panel panelLogin;
        private System.Windows.Forms.Panel panelTwoFactorCode;
        private System.Windows.Forms.TextBox txtTwoFactorCode;
        private System.Windows.Forms.Label labelTwoFactorCode;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Panel panelBottomLine;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelTwoFactorSecretCode;
        private System.Windows.Forms.Label labelTwoFactorTitle;
        private System.Windows.Forms.PictureBox pictureQrCode;


        public FormTwoFactorAuth(string p_strUser, string p_strWorkgroup, string p_strWebsession, string p_strTwofactorauthlevel, string p_strProduct, string p_strComponent)
        {
            m_user = p_strUser;
            m_workgroup = p_strWorkgroup;
            m_websession = p_strWebsession;
            m_twofactorauthlevel = p_strTwofactorauthlevel;
            m_product = p_strProduct;
            m_component = p_strComponent;

            // Only the exact string "1" generates a secret. Other levels leave m_secretcode and
            // m_secretqrcode null, and the layout skips every use of them.
            if (String.Compare(m_twofactorauthlevel, "1") == 0)
            {
                try
                {
                    UMAPILib.UMAPIUser UserP = new UMAPILib.UMAPIUser();
                    UserP.Workgroup = m_workgroup;
                    // The QR value is later decoded as Base64 from the text after its first comma.
                    // With no comma, IndexOf gives -1, so the whole string is decoded.
                    UserP.TFCGenSecretCode(m_user, m_websession, ref m_secretcode, ref m_secretqrcode, "NO");
                }
                catch(Exception e)
                {
                    // A failure here reaches the caller before any control is created.
                    throw e;
                }
            }

            // Must run after the secret is fetched, because the layout reads both secret fields.
            InitializeComponent();

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgGarteRia));
            this.panelUI = new System.Windows.Forms.Panel();
            this.panelLogin = new System.Windows.Forms.Panel();
            this.panelTwoFactorCode = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelBottomLine = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.txtTwoFactorCode = new System.Windows.Forms.TextBox();
            this.labelTwoFactorCode = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelTwoFactorSecretCode = new System.Windows.Forms.Label();
            this.labelTwoFactorTitle = new System.Windows.Forms.Label();
            this.pictureQrCode = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // panelUI
            // 
            resources.ApplyResources(this.panelUI, "panelUI");
            this.panelUI.BackColor = System.Drawing.Color.Transparent;
            this.panelUI.Controls.Add(this.labelTwoFactorTitle);
            if (String.Compare(m_twofactorauthlevel, "1") == 0)
            {
                this.panelUI.Controls.Add(this.pictureQrCode);
                this.panelUI.Controls.Add(this.labelTwoFactorSecretCode);
            }

            this.panelUI.Controls.Add(this.panelLogin);
            this.panelUI.Controls.Add(this.labelCopyright);
            this.panelUI.Name = "panelUI";

            // 
            // labelTwoFactorSecretCode
            // 
            if (String.Compare(m_twofactorauthlevel, "1") == 0)
            {
                resources.ApplyResources(this.labelTwoFactorSecretCode, "labelTwoFactorSecretCode");
                this.labelTwoFactorSecretCode.BackColor = System.Drawing.Color.Transparent;
                this.labelTwoFactorSecretCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
                this.labelTwoFactorSecretCode.Name = "labelTwoFactorSecretCode";
                this.labelTwoFactorSecretCode.Text = m_secretcode;

                panelLogin.AutoSize = false;
                labelTwoFactorSecretCode.Location = new System.Drawing.Point(0, 315);

                //qrCodePicturBox
                this.pictureQrCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
                this.pictureQrCode.Parent = this.panelUI;
                this.pictureQrCode.Location = new System.Drawing.Point(175, 105);

                byte[] bytes = Convert.FromBase64String(m_secretqrcode.Substring(m_secretqrcode.IndexOf(',') + 1));

                using (MemoryStream ms = new MemoryStream(bytes, 0, bytes.Length))
                using (System.Drawing.Image qrImage = System.Drawing.Image.FromStream(ms, true))
                {
                    pictureQrCode.Image = new System.Drawing.Bitmap(qrImage);
                }

            }

            // 
            // labelTwoFactorTitle
            // 

            resources.ApplyResources(this.labelTwoFactorTitle, "labelTwoFactorTitle");
            this.labelTwoFactorTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTwoFactorTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelTwoFactorTitle.Name = "labelTwoFactorTitle";


            // 
            // labelCopyright
            // 
            resources.ApplyResources(this.labelCopyright, "labelCopyright");
            this.labelCopyright.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.AutoSize = false;
            this.labelCopyright.Dock = System.Windows.Forms.DockStyle.None;
            this.labelCopyright.Location = new System.Drawing.Point(0, 445);
            // 
            // panelLogin
            // 
            resources.ApplyResources(this.panelLogin, "panelLogin");
            this.panelLogin.Controls.Add(this.panelButtons);
            this.panelLogin.Controls.Add(this.panelBottomLine);
            this.panelLogin.Controls.Add(this.panelTwoFactorCode);
            this.panelLogin.Name = "panelLogin";
            panelLogin.AutoSize = false;

            if (String.Compare(m_twofactorauthlevel, "1") == 0)
            {
                panelLogin.Location = new System.Drawing.Point(110, 350);
            }
            else
            {
                panelLogin.Location = new System.Drawing.Point(110, 200);
            }

            // 
            // panelTwoFactorCode
            // 
            resources.ApplyResources(this.panelTwoFactorCode, "panelTwoFactorCode");
            this.panelTwoFactorCode.Controls.Add(this.txtTwoFactorCode);
            this.panelTwoFactorCode.Controls.Add(this.labelTwoFactorCode);
            this.panelTwoFactorCode.Name = "panelTwoFactorCode";
            // 
            // txtTwoFactorCode
            // 
            this.txtTwoFactorCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtTwoFactorCode, "txtTwoFactorCode");
            this.txtTwoFactorCode.Name = "txtTwoFactorCode";
            this.txtTwoFactorCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTwoFactorCode_KeyPress);
            //only 6 stings for otp code
            this.txtTwoFactorCode.MaxLength = 6;

            // 
            // labelTwoFactorCode
            // 
            resources.ApplyResources(this.labelTwoFactorCode, "labelTwoFactorCode");
            this.labelTwoFactorCode.BackColor = System.Drawing.Color.Transparent;
            this.labelTwoFactorCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelTwoFactorCode.Name = "labelTwoFactorCode";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(170)))), ((int)(((byte)(66)))));
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.FlatAppearance.BorderSize = 0;
            this.buttonOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LimeGreen;
            this.buttonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonOK.ForeColor = System.Drawing.Color.White;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelBottomLine
            // 
            this.panelBottomLine.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelBottomLine, "panelBottomLine");
            this.panelBottomLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelBottomLine.Name = "panelBottomLine";

            // 
            // FormTwoFactorAuth
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "FormTwoFactorAuth";
            this.Controls.Add(this.panelUI);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.panelUI.ResumeLayout(false);
            this.panelUI.PerformLayout();
            this.panelUI.ResumeLayout(false);
            this.panelUI.PerformLayout();
            this.panelLogin.ResumeLayout(false);
            this.panelLogin.PerformLayout();
            this.panelTwoFactorCode.ResumeLayout(false);
            this.panelTwoFactorCode.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        private void txtTwoFactorCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits straight away. Control keys such as Backspace and digits pass through.
            // Any other typed key is dropped by setting Handled.
            if (e.KeyChar == '\r')
            {
                this.buttonOK_Click(sender, e);
            }
            else if ((Char.IsControl(e.KeyChar)) || (Char.IsDigit(e.KeyChar)))
            {
                //no action
            }
            else
            {

                e.Handled = true;
            }
        }

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
            try
            {
                string isvalid = "";

                UMAPILib.UMAPIUser UserP = new UMAPILib.UMAPIUser();
                UserP.m_Code = m_user;
                UserP.Workgroup = m_workgroup;

                // isvalid is filled through the ref argument. Any reply other than exactly "1",
                // including the untouched empty string, counts as a wrong code.
                UserP.TFCVerifyCode(m_user, m_websession, this.txtTwoFactorCode.Text, ref isvalid, m_product, m_component);

                if (String.Compare(isvalid, "1") == 0)
                {
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    log.Info("TwoFactorAuth: wrong code");
                    MessageBox.Show(UMAPILib.UMAPIException.resourceManager.GetString("MSG_BAD_TWOFACTORCODE"), UMAPILib.UMAPIException.resourceManager.GetString("PROJNAME"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
            }
            catch (Exception verifyException)
            {
                // Setting Cancel lets the caller tell a failed check apart from a wrong code,
                // which leaves the result unset.
                log.InfoFormat("TwoFactorAuth: HRESULT= '{0}' MESSAGE:'{1}'", verifyException.HResult, verifyException.Message);

                DialogResult = DialogResult.Cancel;
            }
		}

		#endregion
    }
}
