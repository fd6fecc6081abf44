using System.Windows.Forms;

namespace fenvatec.ActionWindow {
/// <summary>
/// Ventana de creación de un Site
/// </summary>
internal class frmActionWindowUMAPIAddSite : frmActionWindowUMAPIAddProfile
{		
	public frmActionWindowUMAPIAddSite()
	{
		InitializeComponent();
	}

    protected override void SetVisibleProfileGroupsControls(bool visible)
    {
        base.SetVisibleProfileGroupsControls(false);
    }

	#region Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIAddSite));
		this.SuspendLayout();
		// 
		// radioButtonGenericProfile
		// 
		resources.ApplyResources(this.radioButtonGenericProfile, "radioButtonGenericProfile");
		// 
		// labelProfileType
		// 
		resources.ApplyResources(this.labelProfileType, "labelProfileType");
		// 
		// labelCancel
		// 
		resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
		// 
		// labelApply
		// 
		resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
		// 
		// labelOK
		// 
		resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
		// 
		// clientSpace
		// 
		resources.ApplyResources(this.clientSpace, "clientSpace");
		// 
		// frmActionWindowUMAPIAddSite
		// 
		resources.ApplyResources(this, "$this");
		this.Name = "frmActionWindowUMAPIAddSite";
		this.ResumeLayout(false);

	}
	#endregion

}
}
