/*
 * Dialog that changes the values of one mapping row. It is the add-mapping window built for the
 * mapping's table: each box starts with the mapping's value for its column, and OK passes the
 * boxes read back as fields to the mapping's Update.
 */
namespace fenvatec.ActionWindow
{
	using System.Windows.Forms;

	using MibeVio.Fentelin;
	using MibeVio.Types;

	public class frmActionWindowFentelinUpdateMapping : fenvatec.ActionWindow.frmActionWindowFentelinAddMapping
	{
		public frmActionWindowFentelinUpdateMapping()
		{
			InitializeComponent();
		}

		protected override void OnSelectItem(IBLEItem item)
		{
			BLEItemFentelinMapping mapping = (BLEItemFentelinMapping)item;
			CreateControls(mapping.TableInfo);
			foreach (Control ctr in this.clientZone.Controls)
			{
				BLEItemFentelinColumn column = ctr.Tag as BLEItemFentelinColumn;
				if (column != null)
				{
					foreach (BLEItemFentelinField field in mapping.Fields)
					{
						if (field.ColumnName == (string)column.Name)
						{
							ctr.Text = field.Value;
						}
					}
				}
			}
		}

		protected override bool OnAction(IBLEItem item)
		{
			BLEItemFentelinMapping mapping = (BLEItemFentelinMapping)item;
			mapping.Update(GetFields(mapping.TableInfo));
			return true;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFentelinUpdateMapping));
			this.SuspendLayout();
			// 
			// frmActionWindowFentelinUpdateMapping
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFentelinUpdateMapping";
			this.ResumeLayout(false);
		}
	}
}
