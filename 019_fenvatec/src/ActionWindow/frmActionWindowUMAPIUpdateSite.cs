/*
 * Reuses the profile update window for sites, keeping its description, members, update and audit
 * steps. A site has neither default language nor security level, so those controls stay hidden.
 */
using MibeVio.Types;

namespace fenvatec.ActionWindow
{
	internal class frmActionWindowUMAPIUpdateSite : frmActionWindowUMAPIUpdateProfile
	{
		public frmActionWindowUMAPIUpdateSite()
		{
			// The base constructor has already captured its own template; the site one replaces it.
			InitializeComponent();
			m_ConfirmationFormat = this.labelConfirmation.Text;
		}

		protected override void OnSelectItem(IBLEItem item)
		{
			base.OnSelectItem(item);
			panelSecurityLevel.Visible		= false;
			comboBoxLang.Visible			= false;
			labelDefaultLanguage.Visible	= false;
			labelSecurityLevel.Visible		= false;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIUpdateSite));
			this.SuspendLayout();
			// labelConfirmation
			resources.ApplyResources(this.labelConfirmation, "labelConfirmation");
			// linkLabelCancel
			resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
			// linkLabelApply
			resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
			// linkLabelOK
			resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
			// clientSpace
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// $this
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowUMAPIUpdateSite";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
