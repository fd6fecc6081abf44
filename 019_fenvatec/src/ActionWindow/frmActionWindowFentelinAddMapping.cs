/*
 * Dialog that adds one mapping row to a fentelinding table. When the base window selects an item,
 * OnSelectItem builds one label and one input box per column inside clientZone and grows the
 * window to fit. OnAction later reads those boxes back into fields and passes them to the table's
 * AddMapping. Each input box keeps its column in Tag, which is how values regain their column name
 * and type without a separate list. The boxes are rebuilt only when the selected table changes, so OnAction
 * depends on OnSelectItem having run first.
 */
namespace fenvatec.ActionWindow
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using MibeVio.Fentelin;

	/// <summary>
	/// Description résumée de frmActionWindowFentelinAddMapping.
	/// </summary>
	public class frmActionWindowFentelinAddMapping : fenvatec.ActionWindow.frmActionWindow
	{
		/// <summary>
		/// Panel that holds the generated rows; GetFields scans it, so any other TextBox or
		/// TextBoxMandatory added here with a column Tag would also be read.
		/// </summary>
		protected System.Windows.Forms.Panel clientZone;

		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set false once CreateControls has built the rows; selecting a different table rebuilds
        /// them.
        /// </summary>
        bool firstItem = true;
        BLEItemFentelinTableInfo builtTable;
        int baseHeight;
		public frmActionWindowFentelinAddMapping()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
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

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFentelinAddMapping));
            this.clientZone = new System.Windows.Forms.Panel();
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
            resources.ApplyResources(this.clientSpace, "clientSpace");
            // 
            // clientZone
            // 
            resources.ApplyResources(this.clientZone, "clientZone");
            this.clientZone.Name = "clientZone";
            // 
            // frmActionWindowFentelinAddMapping
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.clientZone);
            this.Name = "frmActionWindowFentelinAddMapping";
            this.Controls.SetChildIndex(this.clientSpace, 0);
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.linkLabelCancel, 0);
            this.Controls.SetChildIndex(this.linkLabelApply, 0);
            this.Controls.SetChildIndex(this.linkLabelOK, 0);
            this.Controls.SetChildIndex(this.clientZone, 0);
            this.ResumeLayout(false);

		}
		#endregion

		protected void CreateControls(BLEItemFentelinTableInfo tableInfo)
		{
            if (firstItem == false && builtTable != tableInfo)
            {
                while (clientZone.Controls.Count > 0)
                {
                    clientZone.Controls[0].Dispose();
                }
                this.Height = baseHeight;
                firstItem = true;
            }
            if (firstItem == true)
			{
                firstItem = false;
                builtTable = tableInfo;
                baseHeight = this.Height;
                SuspendLayout();
                int top = 10;
                int labelWidth = 150;
                int height = 40;
                int space = 10;
                int tabIndex = 1;
                // With labelWidth 150 and space 10, boxes start at x=160. A 400-pixel clientZone
                // gives boxes 230 wide, and a zone narrower than 170 clamps the width to 0.
                int textBoxLeft = labelWidth + space;
                int ySpace = 5;
                int textBoxWidth = clientZone.Width - textBoxLeft - space;
                if (textBoxWidth < 0)
                {
                    textBoxWidth = 0;
                }
                foreach (BLEItemFentelinColumn column in tableInfo.Columns)
                {
                    // Create a label
                    Label label = new Label();
                    label.Top = top;
                    label.Left = 0;
                    label.Name = "label" + (string)column.Name;
                    label.Width = labelWidth;
                    label.Height = height;
                    label.Text = (string)column.Name + ":";
                    label.Font = new System.Drawing.Font("Verdana", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                    clientZone.Controls.Add(label);

                    // Create a control
                    AnchorStyles anchored = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    // Text columns get the mandatory box; every other column type gets a plain
                    // TextBox.
                    if (column.ColumnType == ColumnType.STRING)
                    {
                        fenvatec.Controls.TextBoxMandatory textBox = new fenvatec.Controls.TextBoxMandatory();
                        textBox.Top = top;
                        textBox.Left = textBoxLeft;
                        textBox.Width = textBoxWidth;
                        textBox.Height = height;
                        textBox.Name = "textBoxMandatory" + (string)column.Name;
                        textBox.Font = new System.Drawing.Font("Verdana", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                        // Tag links the box to its column so GetFields can rebuild the field name
                        // and type.
                        textBox.Tag = column;
                        textBox.TabIndex = tabIndex++;
                        textBox.Anchor = anchored;
                        clientZone.Controls.Add(textBox);
                    }
                    else
                    {
                        TextBox textBox = new TextBox();
                        textBox.Top = top;
                        textBox.Left = textBoxLeft;
                        textBox.Width = textBoxWidth;
                        textBox.Height = height;
                        textBox.Name = "textBox" + (string)column.Name;
                        textBox.Font = new System.Drawing.Font("Verdana", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
                        textBox.Tag = column;
                        textBox.TabIndex = tabIndex++;
                        textBox.Anchor = anchored;
                        clientZone.Controls.Add(textBox);
                    }

                    // Each row takes 45 pixels: three columns place rows at 10, 55 and 100, leave
                    // top at 145 and add 135 to the window height.
                    int inc = height + ySpace;
                    top = top + inc;

                    // Increment size of the action window
                    this.Height = this.Height + inc;
                }

                // Add extra space
                top = top + ySpace;

                // Adjust the window height to the buttons position
                int buttonsTop = this.linkLabelOK.Top - top;
                // If the OK link sits lower than the last row plus 5 pixels of spacing, the window
                // shrinks by that gap.
                if (buttonsTop > 0)
                {
                    this.Height = this.Height - buttonsTop;
                }
                else
                {
                    this.Height = this.Height - buttonsTop;
                }

                ResumeLayout(false);
            }
        }
        protected override void OnSelectItem(MibeVio.Types.IBLEItem item)
        {
            MibeVio.Fentelin.BLEItemFentelinTable tableItem = (MibeVio.Fentelin.BLEItemFentelinTable)item;
            CreateControls(tableItem.TableInfo);
        }
        protected MibeVio.Fentelin.BLEItemFentelinField[] GetFields(BLEItemFentelinTableInfo tableInfo)
		{
			// One slot per column; controls are read in the order they were added, so fields
			// follow column order, and slots with no matching box stay null.
			BLEItemFentelinField [] fields = new BLEItemFentelinField[tableInfo.Columns.Count] ;
			int i = 0;
			foreach (Control ctr in this.clientZone.Controls)
			{
				// The exact type comparison skips labels and any subclass of these box types.
				if (ctr.GetType().Equals(typeof(fenvatec.Controls.TextBoxMandatory)) ||
					ctr.GetType().Equals(typeof(TextBox)))
				{
					if (ctr.Tag != null && ctr.Tag.GetType().Equals(typeof(BLEItemFentelinColumn)))
					{
						BLEItemFentelinColumn column = (BLEItemFentelinColumn)ctr.Tag;
						fields[i++] = new BLEItemFentelinField((string)column.Name, ctr.Text, column.ColumnType);
					}
				}
			}
			return fields;
		}
		/// <summary>
		/// Performs an action on an item
		/// </summary>
		/// <param name="item"></param>
		/// <returns>true if the action succeeds</returns>
		protected override bool OnAction(MibeVio.Types.IBLEItem item)
		{
			BLEItemFentelinTable tableItem = (BLEItemFentelinTable)item;
			BLEItemFentelinField [] fields = GetFields(tableItem.TableInfo);
			// Values go in as typed; reports success once AddMapping returns.
			tableItem.AddMapping(fields);
			return true;
		}
	}
}
