/*
 * Purges audit records older than a chosen date, and can first export those records to a file.
 * OnSelectItem stores the audit item, sets the date to today and puts the item's audit type into
 * the title and group caption. Changing the date recounts the records that would be deleted.
 * Ticking the backup box enables the file controls and opens the save dialog if no file has been
 * chosen, and OK stays disabled until there is a file name. OnAction exports if asked, then
 * deletes, logging each step to the system audit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.UMAPI;
using GarteRia;
using fenvatec.Controls;
using System.Resources;

namespace fenvatec.ActionWindow
{
    public class frmActionWindowUMAPIEraseOldAudit : frmActionWindow
    {
        private GroupBox groupBoxEraseOldAudit;
        private Label labelFileName;
        private TextBox textBoxExportFileName;
        private CheckBox checkBoxBackUpOldAudit;
        private Label labelNRecordsWillBeDeleted;
        private DateTimePicker dateTimePickerDeleteOlderThan;
        private Label labelDeleteOlderThan;
        private LinkButton linkButtonBrowseAuditExportFile;
        private SaveFileDialog saveFileDialogBackUpOldAudit;

        /// <summary>
        /// Set by OnSelectItem and read by the date and browse handlers. The date handler allows it
        /// to be null; the browse handler does not check for null.
        /// </summary>
        protected BLEItemUMAPIAudit _item;
        /// <summary>
        /// Kept as a field because the title, group caption and count label format strings are read
        /// from it again after layout.
        /// </summary>
        private ComponentResourceManager resources;

        #region Windows Form Designer generated code
        public frmActionWindowUMAPIEraseOldAudit()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIEraseOldAudit));
            this.groupBoxEraseOldAudit = new System.Windows.Forms.GroupBox();
            this.linkButtonBrowseAuditExportFile = new fenvatec.Controls.LinkButton();
            this.labelFileName = new System.Windows.Forms.Label();
            this.textBoxExportFileName = new System.Windows.Forms.TextBox();
            this.checkBoxBackUpOldAudit = new System.Windows.Forms.CheckBox();
            this.labelNRecordsWillBeDeleted = new System.Windows.Forms.Label();
            this.dateTimePickerDeleteOlderThan = new System.Windows.Forms.DateTimePicker();
            this.labelDeleteOlderThan = new System.Windows.Forms.Label();
            this.saveFileDialogBackUpOldAudit = new System.Windows.Forms.SaveFileDialog();
            this.clientSpace.SuspendLayout();
            this.groupBoxEraseOldAudit.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeftMargin
            // 
            this.resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
            // 
            // linkLabelCancel
            // 
            this.resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
            // 
            // linkLabelApply
            // 
            this.resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
            // 
            // linkLabelOK
            // 
            this.resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
            // 
            // clientSpace
            // 
            this.clientSpace.Controls.Add(this.groupBoxEraseOldAudit);
            this.resources.ApplyResources(this.clientSpace, "clientSpace");
            // 
            // groupBoxEraseOldAudit
            // 
            this.groupBoxEraseOldAudit.Controls.Add(this.linkButtonBrowseAuditExportFile);
            this.groupBoxEraseOldAudit.Controls.Add(this.labelFileName);
            this.groupBoxEraseOldAudit.Controls.Add(this.textBoxExportFileName);
            this.groupBoxEraseOldAudit.Controls.Add(this.checkBoxBackUpOldAudit);
            this.groupBoxEraseOldAudit.Controls.Add(this.labelNRecordsWillBeDeleted);
            this.groupBoxEraseOldAudit.Controls.Add(this.dateTimePickerDeleteOlderThan);
            this.groupBoxEraseOldAudit.Controls.Add(this.labelDeleteOlderThan);
            this.resources.ApplyResources(this.groupBoxEraseOldAudit, "groupBoxEraseOldAudit");
            this.groupBoxEraseOldAudit.Name = "groupBoxEraseOldAudit";
            this.groupBoxEraseOldAudit.TabStop = false;
            // 
            // linkButtonBrowseAuditExportFile
            // 
            this.linkButtonBrowseAuditExportFile.BackColor = System.Drawing.SystemColors.Window;
            this.resources.ApplyResources(this.linkButtonBrowseAuditExportFile, "linkButtonBrowseAuditExportFile");
            this.linkButtonBrowseAuditExportFile.Image = ((System.Drawing.Image)(this.resources.GetObject("linkButtonBrowseAuditExportFile.Image")));
            this.linkButtonBrowseAuditExportFile.Name = "linkButtonBrowseAuditExportFile";
            this.linkButtonBrowseAuditExportFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkButtonBrowseAuditExportFile_Click);
            // 
            // labelFileName
            // 
            this.resources.ApplyResources(this.labelFileName, "labelFileName");
            this.labelFileName.Name = "labelFileName";
            // 
            // textBoxExportFileName
            // 
            this.resources.ApplyResources(this.textBoxExportFileName, "textBoxExportFileName");
            this.textBoxExportFileName.Name = "textBoxExportFileName";
            this.textBoxExportFileName.ReadOnly = true;
            // 
            // checkBoxBackUpOldAudit
            // 
            this.resources.ApplyResources(this.checkBoxBackUpOldAudit, "checkBoxBackUpOldAudit");
            this.checkBoxBackUpOldAudit.Name = "checkBoxBackUpOldAudit";
            this.checkBoxBackUpOldAudit.UseVisualStyleBackColor = true;
            this.checkBoxBackUpOldAudit.CheckedChanged += new System.EventHandler(this.checkBoxBackUpOldAudit_CheckedChanged);
            // 
            // labelNRecordsWillBeDeleted
            // 
            this.resources.ApplyResources(this.labelNRecordsWillBeDeleted, "labelNRecordsWillBeDeleted");
            this.labelNRecordsWillBeDeleted.Name = "labelNRecordsWillBeDeleted";
            // 
            // dateTimePickerDeleteOlderThan
            // 
            this.resources.ApplyResources(this.dateTimePickerDeleteOlderThan, "dateTimePickerDeleteOlderThan");
            this.dateTimePickerDeleteOlderThan.Name = "dateTimePickerDeleteOlderThan";
            this.dateTimePickerDeleteOlderThan.ValueChanged += new System.EventHandler(this.dateTimePickerDeleteOlderThan_ValueChanged);
            // 
            // labelDeleteOlderThan
            // 
            this.resources.ApplyResources(this.labelDeleteOlderThan, "labelDeleteOlderThan");
            this.labelDeleteOlderThan.Name = "labelDeleteOlderThan";
            // 
            // frmActionWindowUMAPIEraseOldAudit
            // 
            this.resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowUMAPIEraseOldAudit";
            this.clientSpace.ResumeLayout(false);
            this.groupBoxEraseOldAudit.ResumeLayout(false);
            this.groupBoxEraseOldAudit.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        protected override void OnSelectItem(IBLEItem item)
        {
            _item = (BLEItemUMAPIAudit)item;
            // Setting Value raises ValueChanged now that _item is set, which refreshes the count
            // label. If the picker already shows today, no event fires, so the count is refreshed directly.
            if (dateTimePickerDeleteOlderThan.Value == DateTime.Today)
            {
                dateTimePickerDeleteOlderThan_ValueChanged(dateTimePickerDeleteOlderThan, EventArgs.Empty);
            }
            dateTimePickerDeleteOlderThan.Value = DateTime.Today;
            groupBoxEraseOldAudit.Text = string.Format(resources.GetString("groupBoxEraseOldAudit.Text"), _item.AuditType);
            Text = string.Format(resources.GetString("$this.Text"), _item.AuditType);
        }

        protected override bool OnAction(IBLEItem currentItem)
        {
            ResourceManager setRes = new ResourceManager();
            String msg = "";
            try
            {
                // Export runs first. A false result returns before any record is deleted and keeps
                // the window open.
                if (checkBoxBackUpOldAudit.Checked)
                {
                    // The resource key contains the audit type, so type X reads
                    // Audit.UMAPIExportXAuditOlderThan. In that string {0} is the date and {1} is
                    // the file name.
                    msg = String.Format(setRes.GetString(String.Format("Audit.UMAPIExport{0}AuditOlderThan", ((BLEItemUMAPIAudit)currentItem).AuditType)), dateTimePickerDeleteOlderThan.Value.Date, textBoxExportFileName.Text);
                    if (((BLEItemUMAPIAudit)currentItem).ExportOlderThan(textBoxExportFileName.Text, dateTimePickerDeleteOlderThan.Value.Date))
                    {
                        LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
                    }
                    else
                    {
                        return false;
                    }
                }
                msg = String.Format(setRes.GetString(String.Format("Audit.UMAPIDelete{0}AuditOlderThan", ((BLEItemUMAPIAudit)currentItem).AuditType)), dateTimePickerDeleteOlderThan.Value.Date);
                // If the delete count is zero, the method returns false, so the window stays open
                // and nothing is logged.
                if (0 < ((BLEItemUMAPIAudit)currentItem).DeleteOlderThan(dateTimePickerDeleteOlderThan.Value.Date))
                {
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
                    // _item.Refresh is called only after a purge that removed at least one record.
                    _item.Refresh();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // msg describes the last step whose message was built. It is empty if building the
                // first message failed.
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}", msg, ex.Message));
                // A bare throw passes on the original exception with its stack trace intact.
                throw;
            }
        }

        private void dateTimePickerDeleteOlderThan_ValueChanged(object sender, EventArgs e)
        {
            int nRecordsToBeDeleted = 0;
            // Before any item is selected, the label shows a count of zero.
            if (_item != null)
            {
                nRecordsToBeDeleted = _item.GetCountOlderThan(dateTimePickerDeleteOlderThan.Value.Date);
            }
            labelNRecordsWillBeDeleted.Text = String.Format(resources.GetString("labelNRecordsWillBeDeleted.Text"), nRecordsToBeDeleted);
        }

        private void checkBoxBackUpOldAudit_CheckedChanged(object sender, EventArgs e)
        {
            linkButtonBrowseAuditExportFile.Enabled = checkBoxBackUpOldAudit.Checked;
            labelFileName.Enabled = checkBoxBackUpOldAudit.Checked;
            textBoxExportFileName.Enabled = checkBoxBackUpOldAudit.Checked;
            // Ticking the box with no file chosen disables OK and opens the save dialog straight
            // away. Unticking the box re-enables OK whether or not a file was chosen.
            if (checkBoxBackUpOldAudit.Checked && textBoxExportFileName.Text.Length == 0)
            {
                linkLabelOK.Enabled = false;
                linkButtonBrowseAuditExportFile_Click(sender, e);
            }
            else
            {
                linkLabelOK.Enabled = true;
            }
        }


        private void linkButtonBrowseAuditExportFile_Click(object sender, EventArgs e)
        {
            saveFileDialogBackUpOldAudit.DefaultExt = "xml";
            // The suggested name is the audit type, then _Audit_Export_, then the chosen date as
            // yyyy_MM_dd. DefaultExt adds .xml when the user types no extension.
            saveFileDialogBackUpOldAudit.FileName = _item.AuditType + "_Audit_Export_" + dateTimePickerDeleteOlderThan.Value.Date.ToString("yyyy_MM_dd");
            if (DialogResult.OK == saveFileDialogBackUpOldAudit.ShowDialog())
            {
                textBoxExportFileName.Text = saveFileDialogBackUpOldAudit.FileName;
            }
            // OK is enabled only when there is a file name, whether the dialog was accepted or
            // cancelled. An earlier name survives a cancel.
            linkLabelOK.Enabled = 0 < textBoxExportFileName.Text.Length;
        }

    }
}
