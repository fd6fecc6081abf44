/*
 * Lets the user pick an input file for a selected work item and shows the outcome of running it,
 * restoring and saving the form's text boxes in a per-work key under HKEY_CURRENT_USER.
 * OnSelectItem retitles the form from the format captured at construction, reloads saved text, and
 * then clears the trace. OnAction writes every text box back to the same key. DisplayTrace is the
 * hook for reporting results: it colours the trace box, appends the error and trace text, and
 * shows the log link only when the API is in debug mode.
 */
using MibeVio.FMTAPI;
using MibeVio.Types;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;
using fenvatec.Controls;
using fenvatec.Utils;
using Microsoft.Win32;
using System.ComponentModel;
namespace fenvatec.ActionWindow {
    public class frmActionWindowFMTAPIExecuteWork : frmActionWindow {
        /// <summary>
        /// DisplayTrace looks these keys up in the resource manager to get the status line for
        /// success and for failure.
        /// </summary>
        public const string cszFMTExecuteWorkCompleted = "FMTExecuteWorkCompleted";
        public const string cszFMTExecuteWorkFailed = "FMTExecuteWorkFailed";
        private IContainer components;
        protected System.Windows.Forms.OpenFileDialog openFileDialogFileIn;
        /// <summary>
        /// Holds the designer-set title, which is used as a format string with the work name as
        /// argument {0}.
        /// </summary>
        protected string confirmationFormat;
        protected TextBox textBoxTrace;
        protected Panel panelRightMargin;
        protected Panel panelTrace;
        protected LinkLabel linkLabelApiFmtLog;
        protected Label labelTrace;
        protected Panel panelFileIn;
        protected Label labelFile;
        protected LinkLabel linkFileIn;
        protected TextBoxMandatory textBoxFile;
        protected Panel panelBottomMargin;
        public frmActionWindowFMTAPIExecuteWork() {
            InitializeComponent();
            // This must run before OnSelectItem replaces Text, or the format would be lost after
            // the first selection.
            confirmationFormat = Text;
            linkLabelApiFmtLog.Visible = false;
        }

        /// <summary>
        /// Returns false when BLEFMTAPI.GetInstance() gives no instance.
        /// </summary>
        private bool IsApiFmtOnDebug {
            get {
                bool bRet = false;
                BLEFMTAPI api = BLEFMTAPI.GetInstance();
                if (api != null) {
                    bRet = api.Setting.IsApiFmtOnDebug;
                }
                return bRet;
            }
        }
        /// <summary>
        /// Fills text boxes from registry values named after each control, recursing into panels
        /// such as panelFileIn. Types are matched exactly, so a subclass of these types or a
        /// container other than Panel is skipped. A value that is missing from the key comes back
        /// as null.
        /// </summary>
        private void LoadControls(RegistryKey registryKey, Control.ControlCollection controls) {
            foreach (Control control in controls) {
                if (control.GetType().Equals(typeof(TextBoxMandatory))) {
                    TextBoxMandatory textBox = (TextBoxMandatory)control;
                    textBox.Text = (string)registryKey.GetValue(textBox.Name);
                } else if (control.GetType().Equals(typeof(TextBox))) {
                    TextBox textBox = (TextBox)control;
                    textBox.Text = (string)registryKey.GetValue(textBox.Name);
                } else if (control.GetType().Equals(typeof(Panel))) {
                    Panel panel = (Panel)control;
                    LoadControls(registryKey, panel.Controls);
                }
            }
        }
        /// <summary>
        /// Hides the log link until a new result is shown.
        /// </summary>
        protected override void OnSelectItem(IBLEItem item) {
            linkLabelApiFmtLog.Visible = false;
            BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)item;
            StringBuilder sb = new StringBuilder();
            // For example, a title of "Run {0}" and a work named W1 would give "Run W1".
            sb.AppendFormat(confirmationFormat, work.Name);
            this.Text = sb.ToString();
            // The key path comes from the product, project and work names, so each work keeps its
            // own saved inputs; OnAction must build the same path.
            string subKey = @"SOFTWARE\RALDEVIO\fenvatec\FMTAPI\" +
                (string)work.Project.Product.Name + @"\" +
                (string)work.Project.Name + @"\" +
                (string)work.Name;
            // This only opens the key and never creates it, so a work that has not been saved
            // before keeps its current text.
            RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (registryKey != null) {
                LoadControls(registryKey, this.Controls);
                registryKey.Close();
            }
            // textBoxTrace is a plain TextBox and is restored by LoadControls, so it is cleared
            // afterwards to drop any old result.
            textBoxTrace.Text = "";
        }
        /// <summary>
        /// This mirrors LoadControls with the same exact-type rules, so both methods touch the same
        /// set of controls, including textBoxTrace.
        /// </summary>
        private void SaveControls(RegistryKey registryKey, Control.ControlCollection controls) {
            foreach (Control control in controls) {
                if (control.GetType().Equals(typeof(TextBoxMandatory))) {
                    TextBoxMandatory textBox = (TextBoxMandatory)control;
                    registryKey.SetValue(textBox.Name, textBox.Text);
                } else if (control.GetType().Equals(typeof(TextBox))) {
                    TextBox textBox = (TextBox)control;
                    registryKey.SetValue(textBox.Name, textBox.Text);
                } else if (control.GetType().Equals(typeof(Panel))) {
                    Panel panel = (Panel)control;
                    SaveControls(registryKey, panel.Controls);
                }
            }
        }
        protected override bool OnAction(IBLEItem item) {
            BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)item;
            string subKey = @"SOFTWARE\RALDEVIO\fenvatec\FMTAPI\" +
                (string)work.Project.Product.Name + @"\" +
                (string)work.Project.Name + @"\" +
                (string)work.Name;
            // CreateSubKey creates the key if it is absent, so the first action on a work persists
            // its inputs.
            RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(subKey);
            if (registryKey != null) {
                SaveControls(registryKey, this.Controls);
                registryKey.Close();
            }
            return false;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( frmActionWindowFMTAPIExecuteWork ) );
			this.openFileDialogFileIn = new System.Windows.Forms.OpenFileDialog();
			this.textBoxTrace = new System.Windows.Forms.TextBox();
			this.panelRightMargin = new System.Windows.Forms.Panel();
			this.panelBottomMargin = new System.Windows.Forms.Panel();
			this.panelTrace = new System.Windows.Forms.Panel();
			this.labelTrace = new System.Windows.Forms.Label();
			this.linkLabelApiFmtLog = new System.Windows.Forms.LinkLabel();
			this.panelFileIn = new System.Windows.Forms.Panel();
			this.textBoxFile = new fenvatec.Controls.TextBoxMandatory();
			this.linkFileIn = new System.Windows.Forms.LinkLabel();
			this.labelFile = new System.Windows.Forms.Label();
			this.panelTrace.SuspendLayout();
			this.panelFileIn.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeftMargin
			// 
			this.panelLeftMargin.Font = ( (System.Drawing.Font)( resources.GetObject( "panelLeftMargin.Font" ) ) );
			this.panelLeftMargin.Name = "panelLeftMargin";
			this.panelLeftMargin.Size = ( (System.Drawing.Size)( resources.GetObject( "panelLeftMargin.Size" ) ) );
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.Font = ( (System.Drawing.Font)( resources.GetObject( "linkLabelCancel.Font" ) ) );
			this.linkLabelCancel.LinkText = resources.GetString( "linkLabelCancel.LinkText" );
			this.linkLabelCancel.Location = ( (System.Drawing.Point)( resources.GetObject( "linkLabelCancel.Location" ) ) );
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.Size = ( (System.Drawing.Size)( resources.GetObject( "linkLabelCancel.Size" ) ) );
			// 
			// linkLabelApply
			// 
			this.linkLabelApply.Font = ( (System.Drawing.Font)( resources.GetObject( "linkLabelApply.Font" ) ) );
			this.linkLabelApply.LinkText = resources.GetString( "linkLabelApply.LinkText" );
			this.linkLabelApply.Location = ( (System.Drawing.Point)( resources.GetObject( "linkLabelApply.Location" ) ) );
			this.linkLabelApply.Name = "linkLabelApply";
			this.linkLabelApply.Size = ( (System.Drawing.Size)( resources.GetObject( "linkLabelApply.Size" ) ) );
			// 
			// linkLabelOK
			// 
			this.linkLabelOK.Font = ( (System.Drawing.Font)( resources.GetObject( "linkLabelOK.Font" ) ) );
			this.linkLabelOK.LinkText = resources.GetString( "linkLabelOK.LinkText" );
			this.linkLabelOK.Location = ( (System.Drawing.Point)( resources.GetObject( "linkLabelOK.Location" ) ) );
			this.linkLabelOK.Name = "linkLabelOK";
			this.linkLabelOK.Size = ( (System.Drawing.Size)( resources.GetObject( "linkLabelOK.Size" ) ) );
			// 
			// openFileDialogFileIn
			// 
			this.openFileDialogFileIn.Filter = resources.GetString( "openFileDialogFileIn.Filter" );
			this.openFileDialogFileIn.Title = resources.GetString( "openFileDialogFileIn.Title" );
			// 
			// textBoxTrace
			// 
			this.textBoxTrace.AccessibleDescription = resources.GetString( "textBoxTrace.AccessibleDescription" );
			this.textBoxTrace.AccessibleName = resources.GetString( "textBoxTrace.AccessibleName" );
			this.textBoxTrace.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "textBoxTrace.Anchor" ) ) );
			this.textBoxTrace.AutoSize = ( (bool)( resources.GetObject( "textBoxTrace.AutoSize" ) ) );
			this.textBoxTrace.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "textBoxTrace.BackgroundImage" ) ) );
			this.textBoxTrace.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "textBoxTrace.Dock" ) ) );
			this.textBoxTrace.Enabled = ( (bool)( resources.GetObject( "textBoxTrace.Enabled" ) ) );
			this.textBoxTrace.Font = ( (System.Drawing.Font)( resources.GetObject( "textBoxTrace.Font" ) ) );
			this.textBoxTrace.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "textBoxTrace.ImeMode" ) ) );
			this.textBoxTrace.Location = ( (System.Drawing.Point)( resources.GetObject( "textBoxTrace.Location" ) ) );
			this.textBoxTrace.MaxLength = ( (int)( resources.GetObject( "textBoxTrace.MaxLength" ) ) );
			this.textBoxTrace.Multiline = ( (bool)( resources.GetObject( "textBoxTrace.Multiline" ) ) );
			this.textBoxTrace.Name = "textBoxTrace";
			this.textBoxTrace.PasswordChar = ( (char)( resources.GetObject( "textBoxTrace.PasswordChar" ) ) );
			this.textBoxTrace.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "textBoxTrace.RightToLeft" ) ) );
			this.textBoxTrace.ScrollBars = ( (System.Windows.Forms.ScrollBars)( resources.GetObject( "textBoxTrace.ScrollBars" ) ) );
			this.textBoxTrace.Size = ( (System.Drawing.Size)( resources.GetObject( "textBoxTrace.Size" ) ) );
			this.textBoxTrace.TabIndex = ( (int)( resources.GetObject( "textBoxTrace.TabIndex" ) ) );
			this.textBoxTrace.Text = resources.GetString( "textBoxTrace.Text" );
			this.textBoxTrace.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "textBoxTrace.TextAlign" ) ) );
			this.textBoxTrace.Visible = ( (bool)( resources.GetObject( "textBoxTrace.Visible" ) ) );
			this.textBoxTrace.WordWrap = ( (bool)( resources.GetObject( "textBoxTrace.WordWrap" ) ) );
			this.textBoxTrace.Resize += new System.EventHandler( this.textBoxTrace_Resize );
			// 
			// panelRightMargin
			// 
			this.panelRightMargin.AccessibleDescription = resources.GetString( "panelRightMargin.AccessibleDescription" );
			this.panelRightMargin.AccessibleName = resources.GetString( "panelRightMargin.AccessibleName" );
			this.panelRightMargin.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "panelRightMargin.Anchor" ) ) );
			this.panelRightMargin.AutoScroll = ( (bool)( resources.GetObject( "panelRightMargin.AutoScroll" ) ) );
			this.panelRightMargin.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "panelRightMargin.AutoScrollMargin" ) ) );
			this.panelRightMargin.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "panelRightMargin.AutoScrollMinSize" ) ) );
			this.panelRightMargin.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "panelRightMargin.BackgroundImage" ) ) );
			this.panelRightMargin.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "panelRightMargin.Dock" ) ) );
			this.panelRightMargin.Enabled = ( (bool)( resources.GetObject( "panelRightMargin.Enabled" ) ) );
			this.panelRightMargin.Font = ( (System.Drawing.Font)( resources.GetObject( "panelRightMargin.Font" ) ) );
			this.panelRightMargin.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "panelRightMargin.ImeMode" ) ) );
			this.panelRightMargin.Location = ( (System.Drawing.Point)( resources.GetObject( "panelRightMargin.Location" ) ) );
			this.panelRightMargin.Name = "panelRightMargin";
			this.panelRightMargin.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "panelRightMargin.RightToLeft" ) ) );
			this.panelRightMargin.Size = ( (System.Drawing.Size)( resources.GetObject( "panelRightMargin.Size" ) ) );
			this.panelRightMargin.TabIndex = ( (int)( resources.GetObject( "panelRightMargin.TabIndex" ) ) );
			this.panelRightMargin.Text = resources.GetString( "panelRightMargin.Text" );
			this.panelRightMargin.Visible = ( (bool)( resources.GetObject( "panelRightMargin.Visible" ) ) );
			// 
			// panelBottomMargin
			// 
			this.panelBottomMargin.AccessibleDescription = resources.GetString( "panelBottomMargin.AccessibleDescription" );
			this.panelBottomMargin.AccessibleName = resources.GetString( "panelBottomMargin.AccessibleName" );
			this.panelBottomMargin.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "panelBottomMargin.Anchor" ) ) );
			this.panelBottomMargin.AutoScroll = ( (bool)( resources.GetObject( "panelBottomMargin.AutoScroll" ) ) );
			this.panelBottomMargin.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "panelBottomMargin.AutoScrollMargin" ) ) );
			this.panelBottomMargin.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "panelBottomMargin.AutoScrollMinSize" ) ) );
			this.panelBottomMargin.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "panelBottomMargin.BackgroundImage" ) ) );
			this.panelBottomMargin.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "panelBottomMargin.Dock" ) ) );
			this.panelBottomMargin.Enabled = ( (bool)( resources.GetObject( "panelBottomMargin.Enabled" ) ) );
			this.panelBottomMargin.Font = ( (System.Drawing.Font)( resources.GetObject( "panelBottomMargin.Font" ) ) );
			this.panelBottomMargin.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "panelBottomMargin.ImeMode" ) ) );
			this.panelBottomMargin.Location = ( (System.Drawing.Point)( resources.GetObject( "panelBottomMargin.Location" ) ) );
			this.panelBottomMargin.Name = "panelBottomMargin";
			this.panelBottomMargin.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "panelBottomMargin.RightToLeft" ) ) );
			this.panelBottomMargin.Size = ( (System.Drawing.Size)( resources.GetObject( "panelBottomMargin.Size" ) ) );
			this.panelBottomMargin.TabIndex = ( (int)( resources.GetObject( "panelBottomMargin.TabIndex" ) ) );
			this.panelBottomMargin.Text = resources.GetString( "panelBottomMargin.Text" );
			this.panelBottomMargin.Visible = ( (bool)( resources.GetObject( "panelBottomMargin.Visible" ) ) );
			// 
			// panelTrace
			// 
			this.panelTrace.AccessibleDescription = resources.GetString( "panelTrace.AccessibleDescription" );
			this.panelTrace.AccessibleName = resources.GetString( "panelTrace.AccessibleName" );
			this.panelTrace.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "panelTrace.Anchor" ) ) );
			this.panelTrace.AutoScroll = ( (bool)( resources.GetObject( "panelTrace.AutoScroll" ) ) );
			this.panelTrace.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "panelTrace.AutoScrollMargin" ) ) );
			this.panelTrace.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "panelTrace.AutoScrollMinSize" ) ) );
			this.panelTrace.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "panelTrace.BackgroundImage" ) ) );
			this.panelTrace.Controls.Add( this.labelTrace );
			this.panelTrace.Controls.Add( this.linkLabelApiFmtLog );
			this.panelTrace.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "panelTrace.Dock" ) ) );
			this.panelTrace.Enabled = ( (bool)( resources.GetObject( "panelTrace.Enabled" ) ) );
			this.panelTrace.Font = ( (System.Drawing.Font)( resources.GetObject( "panelTrace.Font" ) ) );
			this.panelTrace.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "panelTrace.ImeMode" ) ) );
			this.panelTrace.Location = ( (System.Drawing.Point)( resources.GetObject( "panelTrace.Location" ) ) );
			this.panelTrace.Name = "panelTrace";
			this.panelTrace.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "panelTrace.RightToLeft" ) ) );
			this.panelTrace.Size = ( (System.Drawing.Size)( resources.GetObject( "panelTrace.Size" ) ) );
			this.panelTrace.TabIndex = ( (int)( resources.GetObject( "panelTrace.TabIndex" ) ) );
			this.panelTrace.Text = resources.GetString( "panelTrace.Text" );
			this.panelTrace.Visible = ( (bool)( resources.GetObject( "panelTrace.Visible" ) ) );
			// 
			// labelTrace
			// 
			this.labelTrace.AccessibleDescription = resources.GetString( "labelTrace.AccessibleDescription" );
			this.labelTrace.AccessibleName = resources.GetString( "labelTrace.AccessibleName" );
			this.labelTrace.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "labelTrace.Anchor" ) ) );
			this.labelTrace.AutoSize = ( (bool)( resources.GetObject( "labelTrace.AutoSize" ) ) );
			this.labelTrace.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "labelTrace.Dock" ) ) );
			this.labelTrace.Enabled = ( (bool)( resources.GetObject( "labelTrace.Enabled" ) ) );
			this.labelTrace.Font = ( (System.Drawing.Font)( resources.GetObject( "labelTrace.Font" ) ) );
			this.labelTrace.Image = ( (System.Drawing.Image)( resources.GetObject( "labelTrace.Image" ) ) );
			this.labelTrace.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "labelTrace.ImageAlign" ) ) );
			this.labelTrace.ImageIndex = ( (int)( resources.GetObject( "labelTrace.ImageIndex" ) ) );
			this.labelTrace.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "labelTrace.ImeMode" ) ) );
			this.labelTrace.Location = ( (System.Drawing.Point)( resources.GetObject( "labelTrace.Location" ) ) );
			this.labelTrace.Name = "labelTrace";
			this.labelTrace.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "labelTrace.RightToLeft" ) ) );
			this.labelTrace.Size = ( (System.Drawing.Size)( resources.GetObject( "labelTrace.Size" ) ) );
			this.labelTrace.TabIndex = ( (int)( resources.GetObject( "labelTrace.TabIndex" ) ) );
			this.labelTrace.Text = resources.GetString( "labelTrace.Text" );
			this.labelTrace.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "labelTrace.TextAlign" ) ) );
			this.labelTrace.Visible = ( (bool)( resources.GetObject( "labelTrace.Visible" ) ) );
			// 
			// linkLabelApiFmtLog
			// 
			this.linkLabelApiFmtLog.AccessibleDescription = resources.GetString( "linkLabelApiFmtLog.AccessibleDescription" );
			this.linkLabelApiFmtLog.AccessibleName = resources.GetString( "linkLabelApiFmtLog.AccessibleName" );
			this.linkLabelApiFmtLog.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "linkLabelApiFmtLog.Anchor" ) ) );
			this.linkLabelApiFmtLog.AutoSize = ( (bool)( resources.GetObject( "linkLabelApiFmtLog.AutoSize" ) ) );
			this.linkLabelApiFmtLog.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "linkLabelApiFmtLog.Dock" ) ) );
			this.linkLabelApiFmtLog.Enabled = ( (bool)( resources.GetObject( "linkLabelApiFmtLog.Enabled" ) ) );
			this.linkLabelApiFmtLog.Font = ( (System.Drawing.Font)( resources.GetObject( "linkLabelApiFmtLog.Font" ) ) );
			this.linkLabelApiFmtLog.Image = ( (System.Drawing.Image)( resources.GetObject( "linkLabelApiFmtLog.Image" ) ) );
			this.linkLabelApiFmtLog.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "linkLabelApiFmtLog.ImageAlign" ) ) );
			this.linkLabelApiFmtLog.ImageIndex = ( (int)( resources.GetObject( "linkLabelApiFmtLog.ImageIndex" ) ) );
			this.linkLabelApiFmtLog.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "linkLabelApiFmtLog.ImeMode" ) ) );
			this.linkLabelApiFmtLog.LinkArea = ( (System.Windows.Forms.LinkArea)( resources.GetObject( "linkLabelApiFmtLog.LinkArea" ) ) );
			this.linkLabelApiFmtLog.Location = ( (System.Drawing.Point)( resources.GetObject( "linkLabelApiFmtLog.Location" ) ) );
			this.linkLabelApiFmtLog.Name = "linkLabelApiFmtLog";
			this.linkLabelApiFmtLog.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "linkLabelApiFmtLog.RightToLeft" ) ) );
			this.linkLabelApiFmtLog.Size = ( (System.Drawing.Size)( resources.GetObject( "linkLabelApiFmtLog.Size" ) ) );
			this.linkLabelApiFmtLog.TabIndex = ( (int)( resources.GetObject( "linkLabelApiFmtLog.TabIndex" ) ) );
			this.linkLabelApiFmtLog.TabStop = true;
			this.linkLabelApiFmtLog.Text = resources.GetString( "linkLabelApiFmtLog.Text" );
			this.linkLabelApiFmtLog.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "linkLabelApiFmtLog.TextAlign" ) ) );
			this.linkLabelApiFmtLog.Visible = ( (bool)( resources.GetObject( "linkLabelApiFmtLog.Visible" ) ) );
			this.linkLabelApiFmtLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.linkLabelApiFmtLog_LinkClicked );
			// 
			// panelFileIn
			// 
			this.panelFileIn.AccessibleDescription = resources.GetString( "panelFileIn.AccessibleDescription" );
			this.panelFileIn.AccessibleName = resources.GetString( "panelFileIn.AccessibleName" );
			this.panelFileIn.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "panelFileIn.Anchor" ) ) );
			this.panelFileIn.AutoScroll = ( (bool)( resources.GetObject( "panelFileIn.AutoScroll" ) ) );
			this.panelFileIn.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "panelFileIn.AutoScrollMargin" ) ) );
			this.panelFileIn.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "panelFileIn.AutoScrollMinSize" ) ) );
			this.panelFileIn.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "panelFileIn.BackgroundImage" ) ) );
			this.panelFileIn.Controls.Add( this.textBoxFile );
			this.panelFileIn.Controls.Add( this.linkFileIn );
			this.panelFileIn.Controls.Add( this.labelFile );
			this.panelFileIn.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "panelFileIn.Dock" ) ) );
			this.panelFileIn.Enabled = ( (bool)( resources.GetObject( "panelFileIn.Enabled" ) ) );
			this.panelFileIn.Font = ( (System.Drawing.Font)( resources.GetObject( "panelFileIn.Font" ) ) );
			this.panelFileIn.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "panelFileIn.ImeMode" ) ) );
			this.panelFileIn.Location = ( (System.Drawing.Point)( resources.GetObject( "panelFileIn.Location" ) ) );
			this.panelFileIn.Name = "panelFileIn";
			this.panelFileIn.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "panelFileIn.RightToLeft" ) ) );
			this.panelFileIn.Size = ( (System.Drawing.Size)( resources.GetObject( "panelFileIn.Size" ) ) );
			this.panelFileIn.TabIndex = ( (int)( resources.GetObject( "panelFileIn.TabIndex" ) ) );
			this.panelFileIn.Text = resources.GetString( "panelFileIn.Text" );
			this.panelFileIn.Visible = ( (bool)( resources.GetObject( "panelFileIn.Visible" ) ) );
			// 
			// textBoxFile
			// 
			this.textBoxFile.AccessibleDescription = resources.GetString( "textBoxFile.AccessibleDescription" );
			this.textBoxFile.AccessibleName = resources.GetString( "textBoxFile.AccessibleName" );
			this.textBoxFile.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "textBoxFile.Anchor" ) ) );
			this.textBoxFile.AutoScroll = ( (bool)( resources.GetObject( "textBoxFile.AutoScroll" ) ) );
			this.textBoxFile.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "textBoxFile.AutoScrollMargin" ) ) );
			this.textBoxFile.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "textBoxFile.AutoScrollMinSize" ) ) );
			this.textBoxFile.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "textBoxFile.BackgroundImage" ) ) );
			this.textBoxFile.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "textBoxFile.Dock" ) ) );
			this.textBoxFile.Enabled = ( (bool)( resources.GetObject( "textBoxFile.Enabled" ) ) );
			this.textBoxFile.Font = ( (System.Drawing.Font)( resources.GetObject( "textBoxFile.Font" ) ) );
			this.textBoxFile.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "textBoxFile.ImeMode" ) ) );
			this.textBoxFile.Location = ( (System.Drawing.Point)( resources.GetObject( "textBoxFile.Location" ) ) );
			this.textBoxFile.MaxLength = 0;
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.Regex = null;
			this.textBoxFile.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "textBoxFile.RightToLeft" ) ) );
			this.textBoxFile.Size = ( (System.Drawing.Size)( resources.GetObject( "textBoxFile.Size" ) ) );
			this.textBoxFile.TabIndex = ( (int)( resources.GetObject( "textBoxFile.TabIndex" ) ) );
			this.textBoxFile.Visible = ( (bool)( resources.GetObject( "textBoxFile.Visible" ) ) );
			this.textBoxFile.DoubleClick += new System.EventHandler( this.textBoxFile_DoubleClick );
			// 
			// linkFileIn
			// 
			this.linkFileIn.AccessibleDescription = resources.GetString( "linkFileIn.AccessibleDescription" );
			this.linkFileIn.AccessibleName = resources.GetString( "linkFileIn.AccessibleName" );
			this.linkFileIn.ActiveLinkColor = System.Drawing.Color.Black;
			this.linkFileIn.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "linkFileIn.Anchor" ) ) );
			this.linkFileIn.AutoSize = ( (bool)( resources.GetObject( "linkFileIn.AutoSize" ) ) );
			this.linkFileIn.DisabledLinkColor = System.Drawing.Color.Black;
			this.linkFileIn.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "linkFileIn.Dock" ) ) );
			this.linkFileIn.Enabled = ( (bool)( resources.GetObject( "linkFileIn.Enabled" ) ) );
			this.linkFileIn.Font = ( (System.Drawing.Font)( resources.GetObject( "linkFileIn.Font" ) ) );
			this.linkFileIn.Image = ( (System.Drawing.Image)( resources.GetObject( "linkFileIn.Image" ) ) );
			this.linkFileIn.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "linkFileIn.ImageAlign" ) ) );
			this.linkFileIn.ImageIndex = ( (int)( resources.GetObject( "linkFileIn.ImageIndex" ) ) );
			this.linkFileIn.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "linkFileIn.ImeMode" ) ) );
			this.linkFileIn.LinkArea = ( (System.Windows.Forms.LinkArea)( resources.GetObject( "linkFileIn.LinkArea" ) ) );
			this.linkFileIn.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkFileIn.LinkColor = System.Drawing.Color.Black;
			this.linkFileIn.Location = ( (System.Drawing.Point)( resources.GetObject( "linkFileIn.Location" ) ) );
			this.linkFileIn.Name = "linkFileIn";
			this.linkFileIn.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "linkFileIn.RightToLeft" ) ) );
			this.linkFileIn.Size = ( (System.Drawing.Size)( resources.GetObject( "linkFileIn.Size" ) ) );
			this.linkFileIn.TabIndex = ( (int)( resources.GetObject( "linkFileIn.TabIndex" ) ) );
			this.linkFileIn.TabStop = true;
			this.linkFileIn.Text = resources.GetString( "linkFileIn.Text" );
			this.linkFileIn.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "linkFileIn.TextAlign" ) ) );
			this.linkFileIn.Visible = ( (bool)( resources.GetObject( "linkFileIn.Visible" ) ) );
			this.linkFileIn.VisitedLinkColor = System.Drawing.Color.Black;
			this.linkFileIn.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.linkFileIn_LinkClicked );
			// 
			// labelFile
			// 
			this.labelFile.AccessibleDescription = resources.GetString( "labelFile.AccessibleDescription" );
			this.labelFile.AccessibleName = resources.GetString( "labelFile.AccessibleName" );
			this.labelFile.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "labelFile.Anchor" ) ) );
			this.labelFile.AutoSize = ( (bool)( resources.GetObject( "labelFile.AutoSize" ) ) );
			this.labelFile.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "labelFile.Dock" ) ) );
			this.labelFile.Enabled = ( (bool)( resources.GetObject( "labelFile.Enabled" ) ) );
			this.labelFile.Font = ( (System.Drawing.Font)( resources.GetObject( "labelFile.Font" ) ) );
			this.labelFile.Image = ( (System.Drawing.Image)( resources.GetObject( "labelFile.Image" ) ) );
			this.labelFile.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "labelFile.ImageAlign" ) ) );
			this.labelFile.ImageIndex = ( (int)( resources.GetObject( "labelFile.ImageIndex" ) ) );
			this.labelFile.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "labelFile.ImeMode" ) ) );
			this.labelFile.Location = ( (System.Drawing.Point)( resources.GetObject( "labelFile.Location" ) ) );
			this.labelFile.Name = "labelFile";
			this.labelFile.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "labelFile.RightToLeft" ) ) );
			this.labelFile.Size = ( (System.Drawing.Size)( resources.GetObject( "labelFile.Size" ) ) );
			this.labelFile.TabIndex = ( (int)( resources.GetObject( "labelFile.TabIndex" ) ) );
			this.labelFile.Text = resources.GetString( "labelFile.Text" );
			this.labelFile.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "labelFile.TextAlign" ) ) );
			this.labelFile.Visible = ( (bool)( resources.GetObject( "labelFile.Visible" ) ) );
			// 
			// frmActionWindowFMTAPIExecuteWork
			// 
			this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
			this.AccessibleName = resources.GetString( "$this.AccessibleName" );
			this.AutoScaleBaseSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScaleBaseSize" ) ) );
			this.AutoScroll = ( (bool)( resources.GetObject( "$this.AutoScroll" ) ) );
			this.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMargin" ) ) );
			this.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMinSize" ) ) );
			this.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) ) );
			this.ClientSize = ( (System.Drawing.Size)( resources.GetObject( "$this.ClientSize" ) ) );
			this.Controls.Add( this.panelFileIn );
			this.Controls.Add( this.panelTrace );
			this.Controls.Add( this.textBoxTrace );
			this.Controls.Add( this.panelBottomMargin );
			this.Controls.Add( this.panelRightMargin );
			this.Enabled = ( (bool)( resources.GetObject( "$this.Enabled" ) ) );
			this.Font = ( (System.Drawing.Font)( resources.GetObject( "$this.Font" ) ) );
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "$this.ImeMode" ) ) );
			this.Location = ( (System.Drawing.Point)( resources.GetObject( "$this.Location" ) ) );
			this.MaximumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MaximumSize" ) ) );
			this.MinimumSize = ( (System.Drawing.Size)( resources.GetObject( "$this.MinimumSize" ) ) );
			this.Name = "frmActionWindowFMTAPIExecuteWork";
			this.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "$this.RightToLeft" ) ) );
			this.StartPosition = ( (System.Windows.Forms.FormStartPosition)( resources.GetObject( "$this.StartPosition" ) ) );
			this.Text = resources.GetString( "$this.Text" );
			this.Controls.SetChildIndex( this.panelLeftMargin, 0 );
			this.Controls.SetChildIndex( this.panelRightMargin, 0 );
			this.Controls.SetChildIndex( this.linkLabelCancel, 0 );
			this.Controls.SetChildIndex( this.linkLabelApply, 0 );
			this.Controls.SetChildIndex( this.linkLabelOK, 0 );
			this.Controls.SetChildIndex( this.panelBottomMargin, 0 );
			this.Controls.SetChildIndex( this.textBoxTrace, 0 );
			this.Controls.SetChildIndex( this.panelTrace, 0 );
			this.Controls.SetChildIndex( this.panelFileIn, 0 );
			this.panelTrace.ResumeLayout( false );
			this.panelFileIn.ResumeLayout( false );
			this.ResumeLayout( false );
        }
        #endregion
        /// <summary>
        /// The dialog starts at the current path, and the text box only changes if the user
        /// confirms with OK.
        /// </summary>
        private void linkFileIn_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {
            openFileDialogFileIn.FileName = textBoxFile.Text;
            if( DialogResult.OK == openFileDialogFileIn.ShowDialog() ) {
                textBoxFile.Text = openFileDialogFileIn.FileName;
            }
        }
        protected void EditFile( string file ) {
            Notepad notepad = new Notepad();
            notepad.Open( file );
        }
        private void textBoxFile_DoubleClick( object sender, EventArgs e ) {
            EditFile( textBoxFile.Text );
        }
        /// <summary>
        /// The log file name is fixed and sits in the user's temp directory.
        /// </summary>
        private void linkLabelApiFmtLog_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {
            EditFile( Path.GetTempPath() + "apifmt.log" );
        }
        private void textBoxTrace_Resize( object sender, EventArgs e ) {
            // This keeps the label and log link 10 pixels above the trace box. For example, with a
            // top of 120 and a label height of 13, they go to 97; a negative result is clamped to
            // 0.
            int top = textBoxTrace.Top - labelTrace.Height - 10;
            if( top < 0 ) {
                top = 0;
            }
            labelTrace.Top = linkLabelApiFmtLog.Top = top;
        }
        protected void DisplayTrace( BLEItemFMTAPIWork work, long error ) {
            // An error of 0 counts as success; any other value, including a negative one, counts
            // as failure.
            textBoxTrace.ForeColor = error == 0 ? Color.Green : Color.Red;
            ResourceManager resourceManager = new ResourceManager();
            if( error == 0 ) {
                textBoxTrace.Text = resourceManager.GetString( cszFMTExecuteWorkCompleted );
            } else {
                textBoxTrace.Text = resourceManager.GetString( cszFMTExecuteWorkFailed );
            }
            // On failure, the status line gets a colon and is followed by an "Error:" heading and
            // work.Error.
            if( error != 0 ) {
                textBoxTrace.Text += @":" + "\r\n";
                textBoxTrace.Text += @"Error:" + "\r\n";
                textBoxTrace.Text += @work.Error;
            }
            // The trace is appended in both cases, but only when it contains non-whitespace text.
            if( !string.IsNullOrWhiteSpace( work.Trace ) ) {
                textBoxTrace.Text += "\r\n";
                textBoxTrace.Text += @"Trace:" + "\r\n";
                textBoxTrace.Text += @work.Trace;
            }
            // The API FMT writes its log in debug mode only
            linkLabelApiFmtLog.Visible = IsApiFmtOnDebug;
        }
    }
}
