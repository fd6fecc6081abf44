/*
 * Dialog that renames a column of a fentelinding table. It is the add-column window without its
 * type list, since a rename keeps the type: the name box starts with the column's current name and
 * OK passes the new one to the column's Rename.
 */
namespace fenvatec.ActionWindow
{
	using MibeVio.Fentelin;
	using MibeVio.Types;

	public class frmActionWindowFentelinRenameColumn : fenvatec.ActionWindow.frmActionWindowFentelinAddColumn
	{
		public frmActionWindowFentelinRenameColumn()
		{
			InitializeComponent();
		}

		protected override void OnSelectItem(IBLEItem item)
		{
			textBoxMandatoryName.Text = (string)((BLEItemFentelinColumn)item).Name;
		}

		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFentelinColumn)item).Rename(textBoxMandatoryName.Text);
			return true;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFentelinRenameColumn));
			this.SuspendLayout();
			// 
			// column type: kept by a rename
			// 
			resources.ApplyResources(this.labelColumType, "labelColumType");
			resources.ApplyResources(this.listBoxColumnType, "listBoxColumnType");
			// 
			// frmActionWindowFentelinRenameColumn
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFentelinRenameColumn";
			this.ResumeLayout(false);
		}
	}
}
