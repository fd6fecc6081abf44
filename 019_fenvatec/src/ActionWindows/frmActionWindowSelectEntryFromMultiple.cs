/*
 * Shows a modal list of candidate entries, one row each with name, ID and folder, and returns the
 * ID of the row the user confirms. Execute builds the window, hides Apply, disables OK and fills
 * the list through Init before showing it. The selection handler copies the ID column into
 * SelectedEntry and enables OK only while a row is selected. Cancelling or closing returns an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using fenvatec.ActionWindow;
using fenvatec.Controls;
using XRTLIBLib;

namespace fenvatec.ActionWindows
{
    /// <summary>
    /// Select entry from multiple.
    /// </summary>
    public class frmActionWindowSelectEntryFromMultiple : frmActionWindow
    {
        /// <summary>
        /// Selected entry (identifier)
        /// </summary>
        public string SelectedEntry = "";

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        
        private ListView listViewEntries;
        private System.Windows.Forms.ColumnHeader columnHeaderCN;
        private System.Windows.Forms.ColumnHeader columnHeaderID;
        private System.Windows.Forms.ColumnHeader columnHeaderFolder;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer   support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewEntries = new ListView();
            this.columnHeaderCN = new ColumnHeader();
            this.columnHeaderID = new ColumnHeader();
            this.columnHeaderFolder = new ColumnHeader();
            this.clientSpace.SuspendLayout();
            this.SuspendLayout();
            //
            //Form
            //
            this.panelLeftMargin.Size = new Size(10, 200);

            this.linkLabelCancel.Location = new System.Drawing.Point(10, 178);
            this.linkLabelCancel.Size = new System.Drawing.Size(632, 32);

            this.linkLabelApply.Location = new System.Drawing.Point(10, 146);
            this.linkLabelApply.Size = new System.Drawing.Size(632, 32);

            this.linkLabelOK.Location = new System.Drawing.Point(10, 114);
            this.linkLabelOK.Size = new System.Drawing.Size(632, 32);

            this.clientSpace.Controls.Add(this.listViewEntries);
            this.clientSpace.Size = new System.Drawing.Size(632, 104);
            //
            // listViewEntries
            this.listViewEntries.Columns.AddRange(new ColumnHeader[] {
                this.columnHeaderCN,
                this.columnHeaderID,
                this.columnHeaderFolder});
            this.listViewEntries.Dock = DockStyle.Fill;
            this.listViewEntries.FullRowSelect = true;
            this.listViewEntries.GridLines = true;
            this.listViewEntries.Location = new System.Drawing.Point(0, 0);
            this.listViewEntries.MultiSelect = false;
            this.listViewEntries.Name = "listViewEntries";
            this.listViewEntries.Size = new System.Drawing.Size(632, 104);
            this.listViewEntries.Sorting = SortOrder.Ascending;
            this.listViewEntries.TabIndex = 0;
            this.listViewEntries.UseCompatibleStateImageBehavior = false;
            this.listViewEntries.View = System.Windows.Forms.View.Details;
            this.listViewEntries.SelectedIndexChanged += new EventHandler(this.listViewEntries_SelectedIndexChanged);
            // 
            // columnHeaderCN
            // 
            this.columnHeaderCN.Text = "Name";
            this.columnHeaderCN.Width = 164;
            // 
            // columnHeaderID
            // 
            this.columnHeaderID.Text = "ID";
            this.columnHeaderID.Width = 206;
            // 
            // columnHeaderFolder
            // 
            this.columnHeaderFolder.Text = "Folder";
            this.columnHeaderFolder.Width = 172;
            //
            //Window
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(906, 210);
            this.Name = "frmActionWindowSelectEntryFromMultiple";
            this.Text = "Select entry";

            this.clientSpace.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public frmActionWindowSelectEntryFromMultiple()
        {
            InitializeComponent();
        }


        public void Init(string[,] entries)
        {
            this.listViewEntries.Items.Clear();

            // Length counts every cell of the two-dimensional array, so dividing by 3 gives the
            // row count when each row has exactly three columns (name, ID, folder); for example, a
            // [4,3] array has Length 12, giving 4 rows.
            for (int i = 0; i < entries.Length / 3; i++)
            {
                // Columns are added in the order name, ID, folder, matching the header order set
                // in InitializeComponent.
                this.listViewEntries.Items.Add(new ListViewItem(new string[] { entries[i,0], entries[i,1], entries[i,2]}));
            }
        }
        
        /// <summary>
        /// Execute and retrieve the actionwindow.
        /// Returns: entrykey
        /// </summary>
        public static string Execute(string[,] entries)
        {
            frmActionWindowSelectEntryFromMultiple a = new frmActionWindowSelectEntryFromMultiple();
            a.linkLabelApply.Visible = false;
            a.linkLabelOK.Enabled = false; // becomes enabled when list item selected
            a.ToggleUserAssistanceWindow(false);

            a.Init(entries);

            // Show form
            if (a.ShowActionForm() == System.Windows.Forms.DialogResult.OK)
            {
                return a.SelectedEntry;
            }
            else
            {
                return "";
            }
        }

        private void listViewEntries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewEntries.SelectedItems.Count > 0)
            {
                // SubItems[1] is the ID column; ascending sorting reorders whole rows but not the
                // columns within them, so this stays correct.
                SelectedEntry = this.listViewEntries.SelectedItems[0].SubItems[1].Text;
                this.linkLabelOK.Enabled = true;
            }
            else
            {
                // SelectedEntry keeps the last ID here, but with OK disabled it cannot be returned
                // until another row is picked.
                this.linkLabelOK.Enabled = false;
            }
        }
    }
}
