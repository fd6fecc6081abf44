/*
 * Dialog that changes the name and the description of a fentelinding table. It is the add-table
 * window without its column list: the boxes start with the table's current values and OK passes
 * them to the table info's Update.
 */
using MibeVio.Fentelin;
using MibeVio.Types;

namespace fenvatec.ActionWindow
{
    public class frmActionWindowFentelinUpdateTable : frmActionWindowFentelinAddTable
    {
        public frmActionWindowFentelinUpdateTable()
        {
            InitializeComponent();
        }

        protected override void OnSelectItem(IBLEItem item)
        {
            BLEItemFentelinTableInfo table = (BLEItemFentelinTableInfo)item;
            textBoxMandatoryName.Text = (string)table.Name;
            textBoxDescription.Text = (string)table.Description;
        }

        protected override bool OnAction(IBLEItem item)
        {
            ((BLEItemFentelinTableInfo)item).Update(textBoxMandatoryName.Text, textBoxDescription.Text);
            return true;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFentelinUpdateTable));
            this.SuspendLayout();
            // 
            // columns: not changed here
            // 
            resources.ApplyResources(this.labelColumns, "labelColumns");
            resources.ApplyResources(this.listViewColumns, "listViewColumns");
            resources.ApplyResources(this.linkLabelCreateTask, "linkLabelCreateTask");
            resources.ApplyResources(this.linkLabelDeleteTask, "linkLabelDeleteTask");
            resources.ApplyResources(this.pictureBoxTasks, "pictureBoxTasks");
            // 
            // frmActionWindowFentelinUpdateTable
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowFentelinUpdateTable";
            this.ResumeLayout(false);
        }
    }
}
