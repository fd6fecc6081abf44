/*
 * Main window listing every licence found as a subkey of the LicenseInfo registry key, with
 * buttons to add, delete and exit. Main first verifies the executable's embedded signature and
 * shows the error text instead of starting if that check fails. GetInformationFromRegistry
 * rebuilds the list from scratch at startup, after the add dialog returns OK, and after deletions.
 * Each row shows the localized product name while its Tag keeps the raw subkey name, which Delete
 * passes back to XRTProt.
 */
namespace LicenseManager {
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Microsoft.Win32;
  using XRTPROTLib;
  using Security.WinTrust;



  public class LicenseManager : System.Windows.Forms.Form {
    private System.Windows.Forms.GroupBox MainElementGroup;
    private System.Windows.Forms.ListView LicenseDataStorage;
    private System.Windows.Forms.ColumnHeader product_name;
    private System.Windows.Forms.ColumnHeader license_key;
    private System.Windows.Forms.Button Add_Button;
    private System.Windows.Forms.Button Delete_Button;
    private System.Windows.Forms.Panel XRT_Logo;
    private System.ComponentModel.Container components = null;
    private string regPrefix = "SOFTWARE\\XRT\\";
    private System.Windows.Forms.ColumnHeader customer_name;
    private string errorRegistry = "Error while getting information from registry";
    private System.Windows.Forms.Button buttonExit;
    private XrtProtCOM XRTProt;
		
    /// <summary>
    /// Failures here are shown rather than rethrown, so the window still opens, possibly with an
    /// empty list.
    /// </summary>
    public LicenseManager() {
      try {
        InitializeComponent();
        XRTProt = new XrtProtCOM();
        GetInformationFromRegistry();
      } catch (System.Exception exception) {
        MessageBox.Show(this, exception.Message, exception.Source, MessageBoxButtons.OK,
                        MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
      }
    }

    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if( components != null ) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseManager));
      this.XRT_Logo = new System.Windows.Forms.Panel();
      this.MainElementGroup = new System.Windows.Forms.GroupBox();
      this.buttonExit = new System.Windows.Forms.Button();
      this.Delete_Button = new System.Windows.Forms.Button();
      this.Add_Button = new System.Windows.Forms.Button();
      this.LicenseDataStorage = new System.Windows.Forms.ListView();
      this.product_name = new System.Windows.Forms.ColumnHeader();
      this.customer_name = new System.Windows.Forms.ColumnHeader();
      this.license_key = new System.Windows.Forms.ColumnHeader();
      this.MainElementGroup.SuspendLayout();
      this.SuspendLayout();
      // 
      // XRT_Logo
      // 
      resources.ApplyResources(this.XRT_Logo, "XRT_Logo");
      this.XRT_Logo.Name = "XRT_Logo";
      // 
      // MainElementGroup
      // 
      this.MainElementGroup.Controls.Add(this.buttonExit);
      this.MainElementGroup.Controls.Add(this.Delete_Button);
      this.MainElementGroup.Controls.Add(this.Add_Button);
      this.MainElementGroup.Controls.Add(this.LicenseDataStorage);
      resources.ApplyResources(this.MainElementGroup, "MainElementGroup");
      this.MainElementGroup.Name = "MainElementGroup";
      this.MainElementGroup.TabStop = false;
      // 
      // buttonExit
      // 
      resources.ApplyResources(this.buttonExit, "buttonExit");
      this.buttonExit.Name = "buttonExit";
      this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
      // 
      // Delete_Button
      // 
      resources.ApplyResources(this.Delete_Button, "Delete_Button");
      this.Delete_Button.Name = "Delete_Button";
      this.Delete_Button.Click += new System.EventHandler(this.Delete_Button_Click);
      // 
      // Add_Button
      // 
      resources.ApplyResources(this.Add_Button, "Add_Button");
      this.Add_Button.Name = "Add_Button";
      this.Add_Button.Click += new System.EventHandler(this.Add_Button_Click);
      // 
      // LicenseDataStorage
      // 
      this.LicenseDataStorage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.product_name,
            this.customer_name,
            this.license_key});
      this.LicenseDataStorage.FullRowSelect = true;
      this.LicenseDataStorage.GridLines = true;
      resources.ApplyResources(this.LicenseDataStorage, "LicenseDataStorage");
      this.LicenseDataStorage.MultiSelect = false;
      this.LicenseDataStorage.Name = "LicenseDataStorage";
      this.LicenseDataStorage.UseCompatibleStateImageBehavior = false;
      this.LicenseDataStorage.View = System.Windows.Forms.View.Details;
      // 
      // product_name
      // 
      resources.ApplyResources(this.product_name, "product_name");
      // 
      // customer_name
      // 
      resources.ApplyResources(this.customer_name, "customer_name");
      // 
      // license_key
      // 
      resources.ApplyResources(this.license_key, "license_key");
      // 
      // LicenseManager
      // 
      resources.ApplyResources(this, "$this");
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.MainElementGroup);
      this.Controls.Add(this.XRT_Logo);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.Name = "LicenseManager";
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.LicenseManager_KeyUp);
      this.MainElementGroup.ResumeLayout(false);
      this.ResumeLayout(false);

    }

		[STAThread]
		static void Main() {
      string Error = "";

      // On failure the call fills Error, which becomes the only message shown; Application.Run is
      // reached only after a true result.
      if (!WinTrust.VerifyEmbeddedSignatureForEXE(ref Error)) {
        MessageBox.Show(Error);
        return;
      }

			Application.Run(new LicenseManager());
		}

    private void Add_Button_Click(object sender, System.EventArgs e) {
      AddLicenseForm newForm = new AddLicenseForm();
      // The list reloads only when the dialog ends with OK.
      if (newForm.ShowDialog(this) == DialogResult.OK) {
        GetInformationFromRegistry();
      }
    }

    private void GetInformationFromRegistry() {
      // AddLicenseForm's resources hold the display names keyed by product constant; GetString
      // returns null for a subkey name with no entry.
      System.ComponentModel.ComponentResourceManager resources = 
        new System.ComponentModel.ComponentResourceManager(typeof(AddLicenseForm));
      // Mono's registry gives subkey names in lower case.
      resources.IgnoreCase = true;
      // Clearing first makes every call a full rebuild, so repeated calls never duplicate rows.
      LicenseDataStorage.Items.Clear();
      RegistryKey currentKey = Registry.LocalMachine;
      currentKey = currentKey.OpenSubKey(regPrefix + "LicenseInfo");
      // A missing LicenseInfo key leaves the list empty without any message.
      if (currentKey != null) {
        System.String[] subKeyNames = currentKey.GetSubKeyNames();
        for (int i = 0; i < subKeyNames.Length; i++) {
          try {
            XRTProt.LoadLicense(subKeyNames[i]);

            // These getters take no product argument, so they run right after LoadLicense for the
            // same subkey.
            System.String customerName = XRTProt.GetCustomerName();
            System.String shortSerial = XRTProt.GetShortSerial();

            ListViewItem newItem = LicenseDataStorage.Items.Add(resources.GetString(subKeyNames[i]));
            newItem.Tag = subKeyNames[i];
            newItem.SubItems.AddRange(new string[] { customerName, shortSerial});
          } catch (System.Security.SecurityException exception )
          {
            MessageBox.Show(this, exception.Message, errorRegistry, 
              MessageBoxButtons.OK, MessageBoxIcon.Hand, 
              MessageBoxDefaultButton.Button1);
          }
          catch (System.Exception exception) {
            // Unlike the security case, a failing licence still gets a row marked "!" so it stays
            // visible and can be deleted.
            MessageBox.Show(this, exception.Message, "Invalid license key for " + resources.GetString(subKeyNames[i]), 
              MessageBoxButtons.OK, MessageBoxIcon.Hand, 
              MessageBoxDefaultButton.Button1);
            ListViewItem newItem = LicenseDataStorage.Items.Add(resources.GetString(subKeyNames[i]));
            newItem.Tag = subKeyNames[i];
            newItem.SubItems.AddRange(new string[] { "!", "!" });
          }
        }
      }
    }

    private void Delete_Button_Click(object sender, System.EventArgs e) {
      // MultiSelect is false, so this loop runs at most once; with nothing selected it asks
      // nothing and only reloads.
      foreach (ListViewItem item in LicenseDataStorage.SelectedItems) {
        string message = "Are you sure you want to delete this license?";
        string caption = "Confirmation";
        MessageBoxButtons buttons = MessageBoxButtons.YesNo;
        if (MessageBox.Show(this, message, caption, buttons, MessageBoxIcon.Asterisk) ==
          DialogResult.Yes) {
          XRTProt.DeleteLicense((string)item.Tag);
        }
      }
      GetInformationFromRegistry();
    }

    private void LicenseManager_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
      switch (e.KeyCode)
      {
        // KeyPreview is set, so Escape reaches this handler even when the list has focus.
        case (System.Windows.Forms.Keys.Escape):
          Close();
          break;
      }
    }

    private void buttonExit_Click(object sender, System.EventArgs e)
    {
      Application.Exit();
    }
  }
}
