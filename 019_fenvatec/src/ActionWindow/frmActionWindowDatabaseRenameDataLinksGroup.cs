/*
 * Renames a data link group. OnSelectItem fills the name box with the group's current name; the
 * box takes the characters of the workgroup creation step, in upper case. OnAction hands the new
 * name to the group, which refuses a name already taken.
 */
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.Database;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindowDatabaseRenameDataLinksGroup.
	/// </summary>
	public class frmActionWindowDatabaseRenameDataLinksGroup : frmActionWindow
	{
		private System.Windows.Forms.Label labelWorkgroupName;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryWorkgroupName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmActionWindowDatabaseRenameDataLinksGroup()
		{
			InitializeComponent();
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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowDatabaseRenameDataLinksGroup));
			this.labelWorkgroupName = new System.Windows.Forms.Label();
			this.textBoxMandatoryWorkgroupName = new fenvatec.Controls.TextBoxMandatory();
			this.clientSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// clientSpace
			// 
			this.clientSpace.Controls.Add(this.textBoxMandatoryWorkgroupName);
			this.clientSpace.Controls.Add(this.labelWorkgroupName);
			// 
			// labelWorkgroupName
			// 
			resources.ApplyResources(this.labelWorkgroupName, "labelWorkgroupName");
			this.labelWorkgroupName.Name = "labelWorkgroupName";
			// 
			// textBoxMandatoryWorkgroupName
			// 
			this.textBoxMandatoryWorkgroupName.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.textBoxMandatoryWorkgroupName, "textBoxMandatoryWorkgroupName");
			this.textBoxMandatoryWorkgroupName.MaxLength = 50;
			this.textBoxMandatoryWorkgroupName.Name = "textBoxMandatoryWorkgroupName";
			this.textBoxMandatoryWorkgroupName.PasswordChar = '\0';
			this.textBoxMandatoryWorkgroupName.Regex = "[A-Z0-9\\-_]";
			this.textBoxMandatoryWorkgroupName.CharacterCasing = CharacterCasing.Upper;
			// 
			// frmActionWindowDatabaseRenameDataLinksGroup
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowDatabaseRenameDataLinksGroup";
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		//----------------------------------------------------------
		protected override void OnSelectItem(IBLEItem item)
		{
			this.textBoxMandatoryWorkgroupName.Text = (string) ((BLEItemDataLinksGroup) item).Name;
		}

		//----------------------------------------------------------
		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemDataLinksGroup) item).Rename(this.textBoxMandatoryWorkgroupName.Text);
			return true;
		}
	}
}
