/*
 * Collects a login and password for a new database user and writes them into the given DBAccount
 * only when the user confirms. Execute prefills the three boxes from the account and puts the
 * account name into the heading's {0} placeholder. It then shows the window; on OK it copies the
 * login and password back and returns true, otherwise it leaves the account untouched and returns
 * false. Both password boxes share one TextChanged handler that gates the OK link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using fenvatec.ActionWindow;
using MibeVio.Database;

namespace fenvatec.ActionWindows
{
    public class frmActionWindowDatabaseNewDBUser : frmActionWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private fenvatec.Controls.TextBoxMandatory textBoxMandatoryPassword;
        private fenvatec.Controls.TextBoxMandatory textBoxMandatoryLogin;
        private System.Windows.Forms.Label labelPasswordCheck;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelLogin;
        private System.Windows.Forms.Label labelNewUser;
        private fenvatec.Controls.TextBoxMandatory textBoxMandatoryPasswordCheck;

        public frmActionWindowDatabaseNewDBUser()
        {
            InitializeComponent();
        }

        private void textBoxMandatoryPassword_TextChanged(object sender, EventArgs e)
        {
            // For example, "abc" with "abc" enables OK, while "abc" with "ab", or two empty boxes,
            // disables it; the login box is not checked.
            this.linkLabelOK.Enabled = this.textBoxMandatoryPassword.Text.Length > 0 
                && this.textBoxMandatoryPassword.Text == this.textBoxMandatoryPasswordCheck.Text;
        }

      
        /// <summary>
        /// Execute and retrieve the actionwindow
        /// </summary>
        public static bool Execute(DBAccount dbAccount)
        {
            using (frmActionWindowDatabaseNewDBUser newDBUser = new frmActionWindowDatabaseNewDBUser())
            {
            newDBUser.linkLabelApply.Visible = false;
            newDBUser.textBoxMandatoryLogin.Text = dbAccount.Name;
            newDBUser.textBoxMandatoryPassword.Text = dbAccount.Password;
            // Each Text assignment fires the shared handler, so after both lines OK is enabled
            // when the account already has a non-empty password.
            newDBUser.textBoxMandatoryPasswordCheck.Text = dbAccount.Password;
            // The designer text holds a {0} placeholder, which is replaced once with the account
            // name.
            newDBUser.labelNewUser.Text = string.Format(newDBUser.labelNewUser.Text, dbAccount.Name);

            // Show form. Returns user input
            if (newDBUser.ShowActionForm() == DialogResult.OK)
            {
                // Read out argument values
                dbAccount.Name = newDBUser.textBoxMandatoryLogin.Text;
                // Only the main password box is read; the check box serves only to gate OK.
                dbAccount.Password = newDBUser.textBoxMandatoryPassword.Text;

                return true;
            }
            else
                return false;
            }
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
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

        private void InitializeComponent()
        {
            this.textBoxMandatoryLogin = new fenvatec.Controls.TextBoxMandatory();
            this.textBoxMandatoryPassword = new fenvatec.Controls.TextBoxMandatory();
            this.textBoxMandatoryPasswordCheck = new fenvatec.Controls.TextBoxMandatory();
            this.labelNewUser = new System.Windows.Forms.Label();
            this.labelLogin = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelPasswordCheck = new System.Windows.Forms.Label();
            this.clientSpace.SuspendLayout();
            this.SuspendLayout();
            //
            //Form
            //
            this.panelLeftMargin.Size = new Size(10, 267);

            this.linkLabelCancel.Location = new System.Drawing.Point(10, 245);
            this.linkLabelCancel.Size = new System.Drawing.Size(406, 32);

            this.linkLabelApply.Location = new System.Drawing.Point(10, 213);
            this.linkLabelApply.Size = new System.Drawing.Size(406, 32);

            this.linkLabelOK.Location = new System.Drawing.Point(10, 181);
            this.linkLabelOK.Size = new System.Drawing.Size(406, 32);

            this.clientSpace.Controls.Add(this.labelPasswordCheck);
            this.clientSpace.Controls.Add(this.labelPassword);
            this.clientSpace.Controls.Add(this.labelLogin);
            this.clientSpace.Controls.Add(this.labelNewUser);
            this.clientSpace.Controls.Add(this.textBoxMandatoryPasswordCheck);
            this.clientSpace.Controls.Add(this.textBoxMandatoryPassword);
            this.clientSpace.Controls.Add(this.textBoxMandatoryLogin);
            this.clientSpace.Size = new System.Drawing.Size(406, 171);
            //
            // textBoxMandatoryLogin
            // 
            this.textBoxMandatoryLogin.BackColor = SystemColors.Window;
            this.textBoxMandatoryLogin.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxMandatoryLogin.Location = new System.Drawing.Point(108, 60);
            this.textBoxMandatoryLogin.MaxLength = 0;
            this.textBoxMandatoryLogin.Name = "textBoxMandatoryLogin";
            this.textBoxMandatoryLogin.PasswordChar = '\0';
            this.textBoxMandatoryLogin.Regex = null;
            this.textBoxMandatoryLogin.Size = new System.Drawing.Size(285, 32);
            this.textBoxMandatoryLogin.TabIndex = 0;
            // 
            // textBoxMandatoryPassword
            // 
            this.textBoxMandatoryPassword.BackColor = SystemColors.Window;
            this.textBoxMandatoryPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxMandatoryPassword.Location = new System.Drawing.Point(108, 98);
            this.textBoxMandatoryPassword.MaxLength = 0;
            this.textBoxMandatoryPassword.Name = "textBoxMandatoryPassword";
            this.textBoxMandatoryPassword.PasswordChar = '*';
            this.textBoxMandatoryPassword.Regex = null;
            this.textBoxMandatoryPassword.Size = new System.Drawing.Size(285, 32);
            this.textBoxMandatoryPassword.TabIndex = 1;
            this.textBoxMandatoryPassword.TextChanged += new System.EventHandler(this.textBoxMandatoryPassword_TextChanged);
            //
            //textBoxMandatoryPasswordCheck
            // 
            this.textBoxMandatoryPasswordCheck.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxMandatoryPasswordCheck.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxMandatoryPasswordCheck.Location = new System.Drawing.Point(108, 136);
            this.textBoxMandatoryPasswordCheck.MaxLength = 0;
            this.textBoxMandatoryPasswordCheck.Name = "textBoxMandatoryPasswordCheck";
            this.textBoxMandatoryPasswordCheck.PasswordChar = '*';
            this.textBoxMandatoryPasswordCheck.Regex = null;
            this.textBoxMandatoryPasswordCheck.Size = new System.Drawing.Size(285, 32);
            this.textBoxMandatoryPasswordCheck.TabIndex = 2;
            this.textBoxMandatoryPasswordCheck.TextChanged += new System.EventHandler(this.textBoxMandatoryPassword_TextChanged);
            // 
            // labelNewUser
            // 
            this.labelNewUser.AutoSize = true;
            this.labelNewUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelNewUser.Location = new System.Drawing.Point(19, 18);
            this.labelNewUser.Name = "labelNewUser";
            this.labelNewUser.Size = new System.Drawing.Size(312, 13);
            this.labelNewUser.TabIndex = 3;
            this.labelNewUser.Text = "Enter Login and Password for new database user \'{0}\'";
            // 
            // labelLogin
            // 
            this.labelLogin.AutoSize = true;
            this.labelLogin.Location = new System.Drawing.Point(66, 63);
            this.labelLogin.Name = "labelLogin";
            this.labelLogin.Size = new System.Drawing.Size(36, 13);
            this.labelLogin.TabIndex = 4;
            this.labelLogin.Text = "Login:";
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(46, 101);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 5;
            this.labelPassword.Text = "Password:";
            // 
            // labelPasswordCheck
            // 
            this.labelPasswordCheck.AutoSize = true;
            this.labelPasswordCheck.Location = new System.Drawing.Point(17, 139);
            this.labelPasswordCheck.Name = "labelPasswordCheck";
            this.labelPasswordCheck.Size = new System.Drawing.Size(85, 13);
            this.labelPasswordCheck.TabIndex = 6;
            this.labelPasswordCheck.Text = "Verify Password:";
            //
            //Window
            // 
            this.ClientSize = new System.Drawing.Size(680, 277);
            this.Name = "frmActionWindowNewDBUser";
            this.Text = "New database user";
            this.clientSpace.ResumeLayout(false);
            this.clientSpace.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
