/*
 * Lets the user set a database model version. Initialize stores the database properties and
 * factory, fills the owner name and password boxes from them, and reads the current model version
 * into the version box. Each later password edit reads the version again. OnAction writes the
 * name, password and version back only when the version box is not empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MibeVio.Database;
using MibeVio.Types;
using fenvatec.ActionWindow;
using fenvatec.Controls;

namespace fenvatec.Wizards
{
    public class frmActionWindowSetModelVersion : frmActionWindow
    {
        private System.ComponentModel.IContainer components = null;
        private MibeVio.Database.DatabaseFactory databaseFactory;
        private System.Windows.Forms.Panel panelDBOName;
        private System.Windows.Forms.Label labelMSSQLDBOName;
        private fenvatec.Controls.TextBoxMandatory textBoxMandatoryDBOName;
        private System.Windows.Forms.Panel panelDBOPassword;
        private System.Windows.Forms.Label labelMSSQLDBOPassword;
        private fenvatec.Controls.TextBoxMandatory textBoxMandatoryDBOPassword;
        private System.Windows.Forms.Panel panelModelVersion;
        private System.Windows.Forms.Label labelModelVersion;
        private fenvatec.Controls.TextBoxMandatory textBoxMandatoryModelVersion;
        private MibeVio.Database.DatabaseProperties databaseProperties;

        public frmActionWindowSetModelVersion() : base()
        {
            InitializeComponent();
            // Every change to the password text, including the one made by Initialize, calls
            // GetModelVersion again with the name and password currently shown.
            textBoxMandatoryDBOPassword.TextChanged += new EventHandler(textBoxMandatoryDBOPassword_TextChanged);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowSetModelVersion));
            this.panelDBOName = new System.Windows.Forms.Panel();
            this.textBoxMandatoryDBOName = new fenvatec.Controls.TextBoxMandatory();
            this.labelMSSQLDBOName = new System.Windows.Forms.Label();
            this.panelDBOPassword = new System.Windows.Forms.Panel();
            this.textBoxMandatoryDBOPassword = new fenvatec.Controls.TextBoxMandatory();
            this.labelMSSQLDBOPassword = new System.Windows.Forms.Label();
            this.panelModelVersion = new System.Windows.Forms.Panel();
            this.textBoxMandatoryModelVersion = new fenvatec.Controls.TextBoxMandatory();
            this.labelModelVersion = new System.Windows.Forms.Label();
            this.clientSpace.SuspendLayout();
            this.panelDBOName.SuspendLayout();
            this.panelDBOPassword.SuspendLayout();
            this.panelModelVersion.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeftMargin
            // 
            resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
            // 
            // linkLabelCancel
            // 
            resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
            // 
            // linkLabelApply
            // 
            resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
            // 
            // linkLabelOK
            // 
            resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
            // 
            // clientSpace
            // 
            this.clientSpace.Controls.Add(this.panelModelVersion);
            this.clientSpace.Controls.Add(this.panelDBOPassword);
            this.clientSpace.Controls.Add(this.panelDBOName);
            resources.ApplyResources(this.clientSpace, "clientSpace");
            // 
            // panelDBOName
            // 
            this.panelDBOName.Controls.Add(this.textBoxMandatoryDBOName);
            this.panelDBOName.Controls.Add(this.labelMSSQLDBOName);
            resources.ApplyResources(this.panelDBOName, "panelDBOName");
            this.panelDBOName.Name = "panelDBOName";
            // 
            // textBoxMandatoryDBOName
            // 
            this.textBoxMandatoryDBOName.BackColor = System.Drawing.Color.White;
            this.textBoxMandatoryDBOName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            resources.ApplyResources(this.textBoxMandatoryDBOName, "textBoxMandatoryDBOName");
            this.textBoxMandatoryDBOName.MaxLength = 0;
            this.textBoxMandatoryDBOName.Name = "textBoxMandatoryDBOName";
            this.textBoxMandatoryDBOName.PasswordChar = '\0';
            this.textBoxMandatoryDBOName.Regex = null;
            // 
            // labelMSSQLDBOName
            // 
            resources.ApplyResources(this.labelMSSQLDBOName, "labelMSSQLDBOName");
            this.labelMSSQLDBOName.Name = "labelMSSQLDBOName";
            // 
            // panelDBOPassword
            // 
            this.panelDBOPassword.Controls.Add(this.textBoxMandatoryDBOPassword);
            this.panelDBOPassword.Controls.Add(this.labelMSSQLDBOPassword);
            resources.ApplyResources(this.panelDBOPassword, "panelDBOPassword");
            this.panelDBOPassword.Name = "panelDBOPassword";
            // 
            // textBoxMandatoryDBOPassword
            // 
            this.textBoxMandatoryDBOPassword.BackColor = System.Drawing.Color.White;
            this.textBoxMandatoryDBOPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            resources.ApplyResources(this.textBoxMandatoryDBOPassword, "textBoxMandatoryDBOPassword");
            this.textBoxMandatoryDBOPassword.MaxLength = 0;
            this.textBoxMandatoryDBOPassword.Name = "textBoxMandatoryDBOPassword";
            this.textBoxMandatoryDBOPassword.PasswordChar = '*';
            this.textBoxMandatoryDBOPassword.Regex = null;
            // 
            // labelMSSQLDBOPassword
            // 
            resources.ApplyResources(this.labelMSSQLDBOPassword, "labelMSSQLDBOPassword");
            this.labelMSSQLDBOPassword.Name = "labelMSSQLDBOPassword";
            // 
            // panelModelVersion
            // 
            this.panelModelVersion.Controls.Add(this.textBoxMandatoryModelVersion);
            this.panelModelVersion.Controls.Add(this.labelModelVersion);
            resources.ApplyResources(this.panelModelVersion, "panelModelVersion");
            this.panelModelVersion.Name = "panelModelVersion";
            // 
            // textBoxMandatoryModelVersion
            // 
            this.textBoxMandatoryModelVersion.BackColor = System.Drawing.Color.White;
            this.textBoxMandatoryModelVersion.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            resources.ApplyResources(this.textBoxMandatoryModelVersion, "textBoxMandatoryModelVersion");
            this.textBoxMandatoryModelVersion.MaxLength = 0;
            this.textBoxMandatoryModelVersion.Name = "textBoxMandatoryModelVersion";
            this.textBoxMandatoryModelVersion.PasswordChar = '\0';
            this.textBoxMandatoryModelVersion.Regex = null;
            // 
            // labelModelVersion
            // 
            resources.ApplyResources(this.labelModelVersion, "labelModelVersion");
            this.labelModelVersion.Name = "labelModelVersion";
            // 
            // frmActionWindowSetModelVersion
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowSetModelVersion";
            this.clientSpace.ResumeLayout(false);
            this.panelDBOName.ResumeLayout(false);
            this.panelDBOPassword.ResumeLayout(false);
            this.panelModelVersion.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public void Initialize(MibeVio.Database.DatabaseProperties databaseProperties, DatabaseFactory databaseFactory)
        {
            // Both fields are stored before the boxes are filled, because setting the password
            // text fires TextChanged, which uses them to read the version.
            this.databaseProperties = databaseProperties;
            this.databaseFactory = databaseFactory;
            textBoxMandatoryDBOName.Text = this.databaseProperties.DBO.Name;
            textBoxMandatoryDBOPassword.Text = this.databaseProperties.DBO.Password;
            GetModelVersion();
        }

        private void GetModelVersion()
        {
            string modelVersion = string.Empty;
            try
            {
                // Any exception from the lookup is caught and dropped, so the version box ends up
                // empty, and OnAction then skips the write.
                modelVersion = databaseFactory.GetModelVersion(databaseProperties, new DBAccount(textBoxMandatoryDBOName.Text, textBoxMandatoryDBOPassword.Text, databaseProperties.DBO.AuthorizationType));
            }
            catch
            {
            }
            textBoxMandatoryModelVersion.Text = modelVersion;
        }

        private void textBoxMandatoryDBOPassword_TextChanged(object sender, EventArgs e)
        {
            GetModelVersion();
        }

        protected override bool OnAction(IBLEItem currentItem)
        {
            // An empty version box skips saving, and the method returns true in both cases.
            if (textBoxMandatoryModelVersion.Text.Length > 0)
            {
                databaseProperties.DBO.Name = textBoxMandatoryDBOName.Text;
                databaseProperties.DBO.Password = textBoxMandatoryDBOPassword.Text;
                databaseFactory.SetModelVersion(databaseProperties, databaseProperties.DBO, textBoxMandatoryModelVersion.Text);
            }
            return true;
        }

    }
}
