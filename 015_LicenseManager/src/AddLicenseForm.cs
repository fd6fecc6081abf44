/*
 * Collects a product choice, a licence key and a customer name in a modal dialog, then registers
 * that licence through the XRTProt COM object. It asks before overwriting a licence that is
 * already present. The constructor fills the product list from resources keyed by the product
 * constants. OK trims and checks both fields, then AddLicense maps the selected product key to a
 * registry path and calls RegisterLicenseKey. LicenseExists probes by trying to load the licence,
 * and any failure during registration is shown and clears both text fields.
 */
namespace LicenseManager {
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using Microsoft.Win32;
  using XRTPROTLib;


		
	public class AddLicenseForm : System.Windows.Forms.Form {
    private System.Windows.Forms.Panel XRT_Logo;
    private System.Windows.Forms.GroupBox License_Data_GroupBox;
    public System.Windows.Forms.ComboBox Products;
    private System.Windows.Forms.TextBox LicenseKey;
    private System.Windows.Forms.Label ProductNameLabel;
    private System.Windows.Forms.Label LicenseKeyLabel;
    private System.Windows.Forms.Button OKButton;
    private System.Windows.Forms.Button Cancel_Button;
    private System.Windows.Forms.TextBox CustomerName;
    private System.Windows.Forms.Label CustomerNameLabel;
    private System.ComponentModel.Container components = null;
    private XrtProtCOM XRTProt;
    
    /// <summary>
    /// Each product constant serves three roles: resource key for the display name, product name
    /// passed to XRTProt, and selector for the registry path in AddLicense. A new product needs all
    /// three, including a branch there.
    /// </summary>
    public const string productXCS = "FORMATS";
    public const string productUniverse = "U2";
    public const string productSignature = "PDS";
    public const string productCommunication = "BCP";
    public const string productConverters = "CONVERTERS";
    private string errorEmptyFields = "Fill in empty fields";
		
    public AddLicenseForm() {
      InitializeComponent();

			System.ComponentModel.ComponentResourceManager resources = 
			  new System.ComponentModel.ComponentResourceManager(typeof(AddLicenseForm));
			// Each item shows its localized name but keeps its constant key, so AddLicense
			// compares keys and never display text.
			Products.Items.AddRange(new object[] { 
			  new Format(resources.GetString(productXCS), productXCS),
			  new Format(resources.GetString(productUniverse), productUniverse),
			  new Format(resources.GetString(productSignature), productSignature),
			  new Format(resources.GetString(productCommunication), productCommunication),
			  new Format(resources.GetString(productConverters), productConverters)});
			// With DropDownList style and the first item selected, SelectedItem always holds a
			// Format when AddLicense casts it.
			Products.SelectedIndex = 0;
      XRTProt = new XrtProtCOM();
    }

    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if( components != null ) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }


    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddLicenseForm));
      this.XRT_Logo = new System.Windows.Forms.Panel();
      this.License_Data_GroupBox = new System.Windows.Forms.GroupBox();
      this.Cancel_Button = new System.Windows.Forms.Button();
      this.CustomerNameLabel = new System.Windows.Forms.Label();
      this.LicenseKeyLabel = new System.Windows.Forms.Label();
      this.ProductNameLabel = new System.Windows.Forms.Label();
      this.OKButton = new System.Windows.Forms.Button();
      this.CustomerName = new System.Windows.Forms.TextBox();
      this.LicenseKey = new System.Windows.Forms.TextBox();
      this.Products = new System.Windows.Forms.ComboBox();
      this.License_Data_GroupBox.SuspendLayout();
      this.SuspendLayout();

      resources.ApplyResources(XRT_Logo, "XRT_Logo");
      XRT_Logo.Name = "XRT_Logo";

      this.License_Data_GroupBox.Controls.Add(this.Cancel_Button);
      this.License_Data_GroupBox.Controls.Add(this.CustomerNameLabel);
      this.License_Data_GroupBox.Controls.Add(this.LicenseKeyLabel);
      this.License_Data_GroupBox.Controls.Add(this.ProductNameLabel);
      this.License_Data_GroupBox.Controls.Add(this.OKButton);
      this.License_Data_GroupBox.Controls.Add(this.CustomerName);
      this.License_Data_GroupBox.Controls.Add(this.LicenseKey);
      this.License_Data_GroupBox.Controls.Add(this.Products);

      resources.ApplyResources(License_Data_GroupBox, "License_Data_GroupBox");
      License_Data_GroupBox.Name = "License_Data_GroupBox";
      License_Data_GroupBox.TabStop = false;

      Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(Cancel_Button, "Cancel_Button");
      Cancel_Button.Name = "Cancel_Button";
      Cancel_Button.Click += new System.EventHandler(Cancel_Button_Click);

      resources.ApplyResources(CustomerNameLabel, "CustomerNameLabel");
      CustomerNameLabel.Name = "CustomerNameLabel";

      resources.ApplyResources(LicenseKeyLabel, "LicenseKeyLabel");
      LicenseKeyLabel.Name = "LicenseKeyLabel";

      resources.ApplyResources(ProductNameLabel, "ProductNameLabel");
      ProductNameLabel.Name = "ProductNameLabel";

      OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(OKButton, "OKButton");
      OKButton.Name = "OKButton";
      OKButton.Click += new System.EventHandler(OKButton_Click);

      resources.ApplyResources(CustomerName, "CustomerName");
      CustomerName.Name = "CustomerName";
      CustomerName.MaxLength = 59;

      resources.ApplyResources(LicenseKey, "LicenseKey");
      LicenseKey.Name = "LicenseKey";

      Products.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      resources.ApplyResources(Products, "Products");
      Products.Name = "Products";

      AcceptButton = OKButton;
      resources.ApplyResources(this, "$this");
      CancelButton = Cancel_Button;
      this.Controls.Add(this.License_Data_GroupBox);
      this.Controls.Add(this.XRT_Logo);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      KeyPreview = true;
      MaximizeBox = false;
      Name = "AddLicenseForm";
      this.License_Data_GroupBox.ResumeLayout(false);
      this.License_Data_GroupBox.PerformLayout();
      this.ResumeLayout(false);
    }

    private void OKButton_Click(object sender, System.EventArgs e) {
      // Trimming applies only to this check, so whitespace-only input such as "   " has length 0
      // and is rejected as empty.
      string licenseKeyValue = LicenseKey.Text.Trim();
      string customerName = CustomerName.Text.Trim();
      if((licenseKeyValue.Length == 0) ||
         (customerName.Length == 0)) {
        MessageBox.Show(this, errorEmptyFields, "Error", MessageBoxButtons.OK,
          MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        return;
      }

      // Close runs only when AddLicense returns normally; any exception thrown by the COM calls is
      // shown instead.
      try {
        AddLicense();
        Close();
      }
      catch(Exception exception) {
        MessageBox.Show(this, exception.Message, "Error", MessageBoxButtons.OK,
          MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        ClearData();
      }     
    }
		
    private void Cancel_Button_Click(object sender, System.EventArgs e) {
      Close();
    }

    private void AddLicense() {
      bool isLicenseAdded = false;
			Format item = (Format)Products.SelectedItem;

      string productName = "";
      string regKey = "";
      // These value names go to RegisterLicenseKey unchanged for every product; only regKey
      // varies.
      string serialName = "SerialNumber";
      string licenseName = "ShortSerialNumber";

      string licenseKeyValue = LicenseKey.Text;
      string customerName = CustomerName.Text;
      // A key matching no branch leaves regKey as the empty string.
      if(item.Key == productXCS) {
        regKey = "SOFTWARE\\XRT\\Common\\apifmt";
      } else if(item.Key == productUniverse) {
        regKey = "SOFTWARE\\XRT\\U2\\CurrentVersion";
      } else if(item.Key == productSignature) {
        regKey = "SOFTWARE\\XRT\\PDS\\Setting";
      } else if(item.Key == productCommunication) {
        regKey = "SOFTWARE\\XRT\\BCP\\Setting";
      } else if(item.Key == productConverters) {
        regKey = "SOFTWARE\\XRT\\converters\\Setting";
      }
      productName = item.Key;
      if (LicenseExists(productName)) {
        string message = "Are you sure you want to overwrite existing license?";
        string caption = "Confirmation";
        MessageBoxButtons buttons = MessageBoxButtons.YesNo;
        // Answering No registers nothing and skips the success message below.
        if (MessageBox.Show(this, message, caption, buttons, MessageBoxIcon.Asterisk) ==
          DialogResult.Yes) {
          XRTProt.RegisterLicenseKey(productName, regKey,
            serialName, licenseName, LicenseKey.Text, CustomerName.Text);
          isLicenseAdded = true;
        }
      } else {
        XRTProt.RegisterLicenseKey(productName, regKey,
          serialName, licenseName, LicenseKey.Text, CustomerName.Text);
        isLicenseAdded = true;
      }

      if (isLicenseAdded) {
        string message = "Key was successfully added.";
        string caption = "Information";
        MessageBoxButtons buttons = MessageBoxButtons.OK;
        MessageBox.Show(this, message, caption, buttons, MessageBoxIcon.Asterisk);
      }
    }

    private void ClearData() {
      LicenseKey.Text = "";
      CustomerName.Text = "";
    }

    /// <summary>
    /// Existence is decided by whether LoadLicense throws. Any exception, whatever its cause,
    /// yields false, so a licence that fails to load is registered without the overwrite prompt.
    /// </summary>
    private bool LicenseExists(string productName) {
      bool isExist = false;
      try {
        XRTProt.LoadLicense(productName);
        isExist = true;
      } catch (System.Exception ) {
      }
			return isExist;
    }

    /// <summary>
    /// Pairs a display name with a product constant; ToString returns Name because the ComboBox
    /// shows each item's ToString text.
    /// </summary>
    private class Format {
      public string Name;
      public string Key;
      public override string ToString() {
        return Name;
      }
			public Format(string name, string key) {
			  Name = name;
			  Key = key;
			}
    }

  }
}
