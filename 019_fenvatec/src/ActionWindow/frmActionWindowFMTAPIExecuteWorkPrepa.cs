/*
 * Runs a work's preparation and lets the user open the files it writes. OnAction first deletes the
 * previous outputs, then calls ExecutePrepa with the input file box, the ODBC separator and one
 * temporary base path. When the run returns zero, the four labels show the base path and its .CP,
 * .BP and .ERR siblings. Each link opens its file in the CSV viewer. The same files, plus .CP2,
 * are deleted before each run, on Dispose and in the finalizer.
 */
namespace fenvatec.ActionWindow
{
    public class frmActionWindowFMTAPIExecuteWorkPrepa : frmActionWindowFMTAPIExecuteWork
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The designer texts of the labels, kept as composite formats so each run can fill them
        /// with a path through FormatLabelPath.
        /// </summary>
        private string labelFileHPFormat;
        private string labelFileCPFormat;
        private string labelFileBPFormat;

        private System.Windows.Forms.Panel panelHP;
        private System.Windows.Forms.LinkLabel linkLabelFileHP;
        private System.Windows.Forms.Label labelFileHP;
        private System.Windows.Forms.Panel panelCP;
        private System.Windows.Forms.LinkLabel linkLabelFileCP;
        private System.Windows.Forms.Label labelFileCP;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkLabelFileBP;
        private System.Windows.Forms.Label labelFileBP;
        private System.Windows.Forms.Panel panelERR;
        private System.Windows.Forms.LinkLabel linkLabelFileERR;
        private System.Windows.Forms.Label labelFileERR;
        private string labelFileERRFormat;
        
        /// <summary>
        /// Runs when the window is collected without having been disposed, so the temporary files
        /// are still removed.
        /// </summary>
        ~frmActionWindowFMTAPIExecuteWorkPrepa()
        {
            TryCleanPrepaFiles();
        }

        /// <summary>
        /// Supprime les fichiers temporaires sans propager les erreurs d'accès
        /// </summary>
        private void TryCleanPrepaFiles()
        {
            // Only I/O and access errors are swallowed, so a file that is locked or open in the
            // viewer does not stop closing; any other exception propagates.
            try
            {
                CleanPrepaFiles();
            }
            catch (System.IO.IOException)
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
        }
        
        /// <summary>
        /// Constructeur
        /// </summary>
        public frmActionWindowFMTAPIExecuteWorkPrepa()
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Form
            //
            InitializeComponent();

            // The formats must be read before the labels are overwritten; otherwise later runs
            // would format the already formatted text and lose the placeholder.
            labelFileHPFormat = this.labelFileHP.Text;
            labelFileCPFormat = this.labelFileCP.Text;
            labelFileBPFormat = this.labelFileBP.Text;
            labelFileERRFormat = this.labelFileERR.Text;

            this.labelFileHP.Text = FormatLabelPath(labelFileHPFormat,"");
            this.labelFileCP.Text = FormatLabelPath(labelFileCPFormat,"");
            this.labelFileBP.Text = FormatLabelPath(labelFileBPFormat,"");
            this.labelFileERR.Text = FormatLabelPath(labelFileERRFormat,"");
        }

        /// <summary>
        /// Supprime les fichiers temporaires
        /// </summary>
        private void CleanPrepaFiles()
        {
            // Missing files are skipped through Exists, so the method can run before any
            // preparation has written anything.
            if( System.IO.File.Exists(FileLocation) ) System.IO.File.Delete( FileLocation );
            if (System.IO.File.Exists(FileLocation + ".CP")) System.IO.File.Delete(FileLocation + ".CP");
            if (System.IO.File.Exists(FileLocation + ".CP2")) System.IO.File.Delete(FileLocation + ".CP2");
            if (System.IO.File.Exists(FileLocation + ".BP")) System.IO.File.Delete(FileLocation + ".BP");
            if (System.IO.File.Exists(FileLocation + ".ERR")) System.IO.File.Delete(FileLocation + ".ERR");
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
                // The files are removed only on an explicit dispose; the finalizer covers the
                // other path.
                TryCleanPrepaFiles();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkPrepa));
            this.panelHP = new System.Windows.Forms.Panel();
            this.linkLabelFileHP = new System.Windows.Forms.LinkLabel();
            this.labelFileHP = new System.Windows.Forms.Label();
            this.panelCP = new System.Windows.Forms.Panel();
            this.linkLabelFileCP = new System.Windows.Forms.LinkLabel();
            this.labelFileCP = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLabelFileBP = new System.Windows.Forms.LinkLabel();
            this.labelFileBP = new System.Windows.Forms.Label();
            this.panelERR = new System.Windows.Forms.Panel();
            this.linkLabelFileERR = new System.Windows.Forms.LinkLabel();
            this.labelFileERR = new System.Windows.Forms.Label();
            this.panelTrace.SuspendLayout();
            this.panelFileIn.SuspendLayout();
            this.panelHP.SuspendLayout();
            this.panelCP.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelERR.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTrace
            // 
            this.textBoxTrace.Font = ((System.Drawing.Font)(resources.GetObject("textBoxTrace.Font")));
            this.textBoxTrace.Location = ((System.Drawing.Point)(resources.GetObject("textBoxTrace.Location")));
            this.textBoxTrace.Name = "textBoxTrace";
            this.textBoxTrace.Size = ((System.Drawing.Size)(resources.GetObject("textBoxTrace.Size")));
            // 
            // panelRightMargin
            // 
            this.panelRightMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelRightMargin.Font")));
            this.panelRightMargin.Location = ((System.Drawing.Point)(resources.GetObject("panelRightMargin.Location")));
            this.panelRightMargin.Name = "panelRightMargin";
            this.panelRightMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelRightMargin.Size")));
            // 
            // panelTrace
            // 
            this.panelTrace.Font = ((System.Drawing.Font)(resources.GetObject("panelTrace.Font")));
            this.panelTrace.Location = ((System.Drawing.Point)(resources.GetObject("panelTrace.Location")));
            this.panelTrace.Name = "panelTrace";
            this.panelTrace.Size = ((System.Drawing.Size)(resources.GetObject("panelTrace.Size")));
            // 
            // linkLabelApiFmtLog
            // 
            this.linkLabelApiFmtLog.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApiFmtLog.Font")));
            this.linkLabelApiFmtLog.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApiFmtLog.Location")));
            this.linkLabelApiFmtLog.Name = "linkLabelApiFmtLog";
            // 
            // labelTrace
            // 
            this.labelTrace.Name = "labelTrace";
            // 
            // panelFileIn
            // 
            this.panelFileIn.Font = ((System.Drawing.Font)(resources.GetObject("panelFileIn.Font")));
            this.panelFileIn.Name = "panelFileIn";
            this.panelFileIn.Size = ((System.Drawing.Size)(resources.GetObject("panelFileIn.Size")));
            // 
            // labelFile
            // 
            this.labelFile.Name = "labelFile";
            // 
            // linkFileIn
            // 
            this.linkFileIn.Location = ((System.Drawing.Point)(resources.GetObject("linkFileIn.Location")));
            this.linkFileIn.Name = "linkFileIn";
            // 
            // textBoxFile
            // 
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFile.Size")));
            // 
            // panelBottomMargin
            // 
            this.panelBottomMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelBottomMargin.Font")));
            this.panelBottomMargin.Location = ((System.Drawing.Point)(resources.GetObject("panelBottomMargin.Location")));
            this.panelBottomMargin.Name = "panelBottomMargin";
            this.panelBottomMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelBottomMargin.Size")));
            // 
            // panelLeftMargin
            // 
            this.panelLeftMargin.Name = "panelLeftMargin";
            this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
            // 
            // linkLabelCancel
            // 
            this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
            this.linkLabelCancel.Name = "linkLabelCancel";
            this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
            // 
            // linkLabelApply
            // 
            this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
            this.linkLabelApply.Name = "linkLabelApply";
            this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
            // 
            // linkLabelOK
            // 
            this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
            this.linkLabelOK.Name = "linkLabelOK";
            this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
            // 
            // panelHP
            // 
            this.panelHP.AccessibleDescription = resources.GetString("panelHP.AccessibleDescription");
            this.panelHP.AccessibleName = resources.GetString("panelHP.AccessibleName");
            this.panelHP.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelHP.Anchor")));
            this.panelHP.AutoScroll = ((bool)(resources.GetObject("panelHP.AutoScroll")));
            this.panelHP.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelHP.AutoScrollMargin")));
            this.panelHP.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelHP.AutoScrollMinSize")));
            this.panelHP.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelHP.BackgroundImage")));
            this.panelHP.Controls.Add(this.linkLabelFileHP);
            this.panelHP.Controls.Add(this.labelFileHP);
            this.panelHP.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelHP.Dock")));
            this.panelHP.Enabled = ((bool)(resources.GetObject("panelHP.Enabled")));
            this.panelHP.Font = ((System.Drawing.Font)(resources.GetObject("panelHP.Font")));
            this.panelHP.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelHP.ImeMode")));
            this.panelHP.Location = ((System.Drawing.Point)(resources.GetObject("panelHP.Location")));
            this.panelHP.Name = "panelHP";
            this.panelHP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelHP.RightToLeft")));
            this.panelHP.Size = ((System.Drawing.Size)(resources.GetObject("panelHP.Size")));
            this.panelHP.TabIndex = ((int)(resources.GetObject("panelHP.TabIndex")));
            this.panelHP.Text = resources.GetString("panelHP.Text");
            this.panelHP.Visible = ((bool)(resources.GetObject("panelHP.Visible")));
            // 
            // linkLabelFileHP
            // 
            this.linkLabelFileHP.AccessibleDescription = resources.GetString("linkLabelFileHP.AccessibleDescription");
            this.linkLabelFileHP.AccessibleName = resources.GetString("linkLabelFileHP.AccessibleName");
            this.linkLabelFileHP.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileHP.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelFileHP.Anchor")));
            this.linkLabelFileHP.AutoSize = ((bool)(resources.GetObject("linkLabelFileHP.AutoSize")));
            this.linkLabelFileHP.DisabledLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileHP.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelFileHP.Dock")));
            this.linkLabelFileHP.Enabled = ((bool)(resources.GetObject("linkLabelFileHP.Enabled")));
            this.linkLabelFileHP.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelFileHP.Font")));
            this.linkLabelFileHP.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelFileHP.Image")));
            this.linkLabelFileHP.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileHP.ImageAlign")));
            this.linkLabelFileHP.ImageIndex = ((int)(resources.GetObject("linkLabelFileHP.ImageIndex")));
            this.linkLabelFileHP.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelFileHP.ImeMode")));
            this.linkLabelFileHP.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelFileHP.LinkArea")));
            this.linkLabelFileHP.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelFileHP.LinkColor = System.Drawing.Color.Black;
            this.linkLabelFileHP.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelFileHP.Location")));
            this.linkLabelFileHP.Name = "linkLabelFileHP";
            this.linkLabelFileHP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelFileHP.RightToLeft")));
            this.linkLabelFileHP.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelFileHP.Size")));
            this.linkLabelFileHP.TabIndex = ((int)(resources.GetObject("linkLabelFileHP.TabIndex")));
            this.linkLabelFileHP.TabStop = true;
            this.linkLabelFileHP.Text = resources.GetString("linkLabelFileHP.Text");
            this.linkLabelFileHP.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileHP.TextAlign")));
            this.linkLabelFileHP.Visible = ((bool)(resources.GetObject("linkLabelFileHP.Visible")));
            this.linkLabelFileHP.VisitedLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileHP.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFileHP_LinkClicked);
            // 
            // labelFileHP
            // 
            this.labelFileHP.AccessibleDescription = resources.GetString("labelFileHP.AccessibleDescription");
            this.labelFileHP.AccessibleName = resources.GetString("labelFileHP.AccessibleName");
            this.labelFileHP.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFileHP.Anchor")));
            this.labelFileHP.AutoSize = ((bool)(resources.GetObject("labelFileHP.AutoSize")));
            this.labelFileHP.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFileHP.Dock")));
            this.labelFileHP.Enabled = ((bool)(resources.GetObject("labelFileHP.Enabled")));
            this.labelFileHP.Font = ((System.Drawing.Font)(resources.GetObject("labelFileHP.Font")));
            this.labelFileHP.Image = ((System.Drawing.Image)(resources.GetObject("labelFileHP.Image")));
            this.labelFileHP.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileHP.ImageAlign")));
            this.labelFileHP.ImageIndex = ((int)(resources.GetObject("labelFileHP.ImageIndex")));
            this.labelFileHP.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFileHP.ImeMode")));
            this.labelFileHP.Location = ((System.Drawing.Point)(resources.GetObject("labelFileHP.Location")));
            this.labelFileHP.Name = "labelFileHP";
            this.labelFileHP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFileHP.RightToLeft")));
            this.labelFileHP.Size = ((System.Drawing.Size)(resources.GetObject("labelFileHP.Size")));
            this.labelFileHP.TabIndex = ((int)(resources.GetObject("labelFileHP.TabIndex")));
            this.labelFileHP.Text = resources.GetString("labelFileHP.Text");
            this.labelFileHP.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileHP.TextAlign")));
            this.labelFileHP.Visible = ((bool)(resources.GetObject("labelFileHP.Visible")));
            // 
            // panelCP
            // 
            this.panelCP.AccessibleDescription = resources.GetString("panelCP.AccessibleDescription");
            this.panelCP.AccessibleName = resources.GetString("panelCP.AccessibleName");
            this.panelCP.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelCP.Anchor")));
            this.panelCP.AutoScroll = ((bool)(resources.GetObject("panelCP.AutoScroll")));
            this.panelCP.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelCP.AutoScrollMargin")));
            this.panelCP.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelCP.AutoScrollMinSize")));
            this.panelCP.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelCP.BackgroundImage")));
            this.panelCP.Controls.Add(this.linkLabelFileCP);
            this.panelCP.Controls.Add(this.labelFileCP);
            this.panelCP.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelCP.Dock")));
            this.panelCP.Enabled = ((bool)(resources.GetObject("panelCP.Enabled")));
            this.panelCP.Font = ((System.Drawing.Font)(resources.GetObject("panelCP.Font")));
            this.panelCP.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelCP.ImeMode")));
            this.panelCP.Location = ((System.Drawing.Point)(resources.GetObject("panelCP.Location")));
            this.panelCP.Name = "panelCP";
            this.panelCP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelCP.RightToLeft")));
            this.panelCP.Size = ((System.Drawing.Size)(resources.GetObject("panelCP.Size")));
            this.panelCP.TabIndex = ((int)(resources.GetObject("panelCP.TabIndex")));
            this.panelCP.Text = resources.GetString("panelCP.Text");
            this.panelCP.Visible = ((bool)(resources.GetObject("panelCP.Visible")));
            // 
            // linkLabelFileCP
            // 
            this.linkLabelFileCP.AccessibleDescription = resources.GetString("linkLabelFileCP.AccessibleDescription");
            this.linkLabelFileCP.AccessibleName = resources.GetString("linkLabelFileCP.AccessibleName");
            this.linkLabelFileCP.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileCP.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelFileCP.Anchor")));
            this.linkLabelFileCP.AutoSize = ((bool)(resources.GetObject("linkLabelFileCP.AutoSize")));
            this.linkLabelFileCP.DisabledLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileCP.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelFileCP.Dock")));
            this.linkLabelFileCP.Enabled = ((bool)(resources.GetObject("linkLabelFileCP.Enabled")));
            this.linkLabelFileCP.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelFileCP.Font")));
            this.linkLabelFileCP.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelFileCP.Image")));
            this.linkLabelFileCP.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileCP.ImageAlign")));
            this.linkLabelFileCP.ImageIndex = ((int)(resources.GetObject("linkLabelFileCP.ImageIndex")));
            this.linkLabelFileCP.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelFileCP.ImeMode")));
            this.linkLabelFileCP.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelFileCP.LinkArea")));
            this.linkLabelFileCP.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelFileCP.LinkColor = System.Drawing.Color.Black;
            this.linkLabelFileCP.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelFileCP.Location")));
            this.linkLabelFileCP.Name = "linkLabelFileCP";
            this.linkLabelFileCP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelFileCP.RightToLeft")));
            this.linkLabelFileCP.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelFileCP.Size")));
            this.linkLabelFileCP.TabIndex = ((int)(resources.GetObject("linkLabelFileCP.TabIndex")));
            this.linkLabelFileCP.TabStop = true;
            this.linkLabelFileCP.Text = resources.GetString("linkLabelFileCP.Text");
            this.linkLabelFileCP.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileCP.TextAlign")));
            this.linkLabelFileCP.Visible = ((bool)(resources.GetObject("linkLabelFileCP.Visible")));
            this.linkLabelFileCP.VisitedLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileCP.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFileCP_LinkClicked);
            // 
            // labelFileCP
            // 
            this.labelFileCP.AccessibleDescription = resources.GetString("labelFileCP.AccessibleDescription");
            this.labelFileCP.AccessibleName = resources.GetString("labelFileCP.AccessibleName");
            this.labelFileCP.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFileCP.Anchor")));
            this.labelFileCP.AutoSize = ((bool)(resources.GetObject("labelFileCP.AutoSize")));
            this.labelFileCP.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFileCP.Dock")));
            this.labelFileCP.Enabled = ((bool)(resources.GetObject("labelFileCP.Enabled")));
            this.labelFileCP.Font = ((System.Drawing.Font)(resources.GetObject("labelFileCP.Font")));
            this.labelFileCP.Image = ((System.Drawing.Image)(resources.GetObject("labelFileCP.Image")));
            this.labelFileCP.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileCP.ImageAlign")));
            this.labelFileCP.ImageIndex = ((int)(resources.GetObject("labelFileCP.ImageIndex")));
            this.labelFileCP.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFileCP.ImeMode")));
            this.labelFileCP.Location = ((System.Drawing.Point)(resources.GetObject("labelFileCP.Location")));
            this.labelFileCP.Name = "labelFileCP";
            this.labelFileCP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFileCP.RightToLeft")));
            this.labelFileCP.Size = ((System.Drawing.Size)(resources.GetObject("labelFileCP.Size")));
            this.labelFileCP.TabIndex = ((int)(resources.GetObject("labelFileCP.TabIndex")));
            this.labelFileCP.Text = resources.GetString("labelFileCP.Text");
            this.labelFileCP.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileCP.TextAlign")));
            this.labelFileCP.Visible = ((bool)(resources.GetObject("labelFileCP.Visible")));
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
            this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
            this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
            this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
            this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.linkLabelFileBP);
            this.panel1.Controls.Add(this.labelFileBP);
            this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
            this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
            this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
            this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
            this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
            this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
            this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
            this.panel1.Text = resources.GetString("panel1.Text");
            this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
            // 
            // linkLabelFileBP
            // 
            this.linkLabelFileBP.AccessibleDescription = resources.GetString("linkLabelFileBP.AccessibleDescription");
            this.linkLabelFileBP.AccessibleName = resources.GetString("linkLabelFileBP.AccessibleName");
            this.linkLabelFileBP.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileBP.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelFileBP.Anchor")));
            this.linkLabelFileBP.AutoSize = ((bool)(resources.GetObject("linkLabelFileBP.AutoSize")));
            this.linkLabelFileBP.DisabledLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileBP.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelFileBP.Dock")));
            this.linkLabelFileBP.Enabled = ((bool)(resources.GetObject("linkLabelFileBP.Enabled")));
            this.linkLabelFileBP.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelFileBP.Font")));
            this.linkLabelFileBP.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelFileBP.Image")));
            this.linkLabelFileBP.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileBP.ImageAlign")));
            this.linkLabelFileBP.ImageIndex = ((int)(resources.GetObject("linkLabelFileBP.ImageIndex")));
            this.linkLabelFileBP.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelFileBP.ImeMode")));
            this.linkLabelFileBP.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelFileBP.LinkArea")));
            this.linkLabelFileBP.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelFileBP.LinkColor = System.Drawing.Color.Black;
            this.linkLabelFileBP.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelFileBP.Location")));
            this.linkLabelFileBP.Name = "linkLabelFileBP";
            this.linkLabelFileBP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelFileBP.RightToLeft")));
            this.linkLabelFileBP.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelFileBP.Size")));
            this.linkLabelFileBP.TabIndex = ((int)(resources.GetObject("linkLabelFileBP.TabIndex")));
            this.linkLabelFileBP.TabStop = true;
            this.linkLabelFileBP.Text = resources.GetString("linkLabelFileBP.Text");
            this.linkLabelFileBP.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileBP.TextAlign")));
            this.linkLabelFileBP.Visible = ((bool)(resources.GetObject("linkLabelFileBP.Visible")));
            this.linkLabelFileBP.VisitedLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileBP.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFileBP_LinkClicked);
            // 
            // labelFileBP
            // 
            this.labelFileBP.AccessibleDescription = resources.GetString("labelFileBP.AccessibleDescription");
            this.labelFileBP.AccessibleName = resources.GetString("labelFileBP.AccessibleName");
            this.labelFileBP.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFileBP.Anchor")));
            this.labelFileBP.AutoSize = ((bool)(resources.GetObject("labelFileBP.AutoSize")));
            this.labelFileBP.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFileBP.Dock")));
            this.labelFileBP.Enabled = ((bool)(resources.GetObject("labelFileBP.Enabled")));
            this.labelFileBP.Font = ((System.Drawing.Font)(resources.GetObject("labelFileBP.Font")));
            this.labelFileBP.Image = ((System.Drawing.Image)(resources.GetObject("labelFileBP.Image")));
            this.labelFileBP.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileBP.ImageAlign")));
            this.labelFileBP.ImageIndex = ((int)(resources.GetObject("labelFileBP.ImageIndex")));
            this.labelFileBP.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFileBP.ImeMode")));
            this.labelFileBP.Location = ((System.Drawing.Point)(resources.GetObject("labelFileBP.Location")));
            this.labelFileBP.Name = "labelFileBP";
            this.labelFileBP.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFileBP.RightToLeft")));
            this.labelFileBP.Size = ((System.Drawing.Size)(resources.GetObject("labelFileBP.Size")));
            this.labelFileBP.TabIndex = ((int)(resources.GetObject("labelFileBP.TabIndex")));
            this.labelFileBP.Text = resources.GetString("labelFileBP.Text");
            this.labelFileBP.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileBP.TextAlign")));
            this.labelFileBP.Visible = ((bool)(resources.GetObject("labelFileBP.Visible")));
            // 
            // panelERR
            // 
            this.panelERR.AccessibleDescription = resources.GetString("panelERR.AccessibleDescription");
            this.panelERR.AccessibleName = resources.GetString("panelERR.AccessibleName");
            this.panelERR.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelERR.Anchor")));
            this.panelERR.AutoScroll = ((bool)(resources.GetObject("panelERR.AutoScroll")));
            this.panelERR.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelERR.AutoScrollMargin")));
            this.panelERR.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelERR.AutoScrollMinSize")));
            this.panelERR.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelERR.BackgroundImage")));
            this.panelERR.Controls.Add(this.linkLabelFileERR);
            this.panelERR.Controls.Add(this.labelFileERR);
            this.panelERR.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelERR.Dock")));
            this.panelERR.Enabled = ((bool)(resources.GetObject("panelERR.Enabled")));
            this.panelERR.Font = ((System.Drawing.Font)(resources.GetObject("panelERR.Font")));
            this.panelERR.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelERR.ImeMode")));
            this.panelERR.Location = ((System.Drawing.Point)(resources.GetObject("panelERR.Location")));
            this.panelERR.Name = "panelERR";
            this.panelERR.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelERR.RightToLeft")));
            this.panelERR.Size = ((System.Drawing.Size)(resources.GetObject("panelERR.Size")));
            this.panelERR.TabIndex = ((int)(resources.GetObject("panelERR.TabIndex")));
            this.panelERR.Text = resources.GetString("panelERR.Text");
            this.panelERR.Visible = ((bool)(resources.GetObject("panelERR.Visible")));
            // 
            // linkLabelFileERR
            // 
            this.linkLabelFileERR.AccessibleDescription = resources.GetString("linkLabelFileERR.AccessibleDescription");
            this.linkLabelFileERR.AccessibleName = resources.GetString("linkLabelFileERR.AccessibleName");
            this.linkLabelFileERR.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileERR.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelFileERR.Anchor")));
            this.linkLabelFileERR.AutoSize = ((bool)(resources.GetObject("linkLabelFileERR.AutoSize")));
            this.linkLabelFileERR.DisabledLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileERR.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelFileERR.Dock")));
            this.linkLabelFileERR.Enabled = ((bool)(resources.GetObject("linkLabelFileERR.Enabled")));
            this.linkLabelFileERR.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelFileERR.Font")));
            this.linkLabelFileERR.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelFileERR.Image")));
            this.linkLabelFileERR.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileERR.ImageAlign")));
            this.linkLabelFileERR.ImageIndex = ((int)(resources.GetObject("linkLabelFileERR.ImageIndex")));
            this.linkLabelFileERR.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelFileERR.ImeMode")));
            this.linkLabelFileERR.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelFileERR.LinkArea")));
            this.linkLabelFileERR.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelFileERR.LinkColor = System.Drawing.Color.Black;
            this.linkLabelFileERR.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelFileERR.Location")));
            this.linkLabelFileERR.Name = "linkLabelFileERR";
            this.linkLabelFileERR.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelFileERR.RightToLeft")));
            this.linkLabelFileERR.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelFileERR.Size")));
            this.linkLabelFileERR.TabIndex = ((int)(resources.GetObject("linkLabelFileERR.TabIndex")));
            this.linkLabelFileERR.TabStop = true;
            this.linkLabelFileERR.Text = resources.GetString("linkLabelFileERR.Text");
            this.linkLabelFileERR.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileERR.TextAlign")));
            this.linkLabelFileERR.Visible = ((bool)(resources.GetObject("linkLabelFileERR.Visible")));
            this.linkLabelFileERR.VisitedLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileERR.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFileERR_LinkClicked);
            // 
            // labelFileERR
            // 
            this.labelFileERR.AccessibleDescription = resources.GetString("labelFileERR.AccessibleDescription");
            this.labelFileERR.AccessibleName = resources.GetString("labelFileERR.AccessibleName");
            this.labelFileERR.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFileERR.Anchor")));
            this.labelFileERR.AutoSize = ((bool)(resources.GetObject("labelFileERR.AutoSize")));
            this.labelFileERR.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFileERR.Dock")));
            this.labelFileERR.Enabled = ((bool)(resources.GetObject("labelFileERR.Enabled")));
            this.labelFileERR.Font = ((System.Drawing.Font)(resources.GetObject("labelFileERR.Font")));
            this.labelFileERR.Image = ((System.Drawing.Image)(resources.GetObject("labelFileERR.Image")));
            this.labelFileERR.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileERR.ImageAlign")));
            this.labelFileERR.ImageIndex = ((int)(resources.GetObject("labelFileERR.ImageIndex")));
            this.labelFileERR.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFileERR.ImeMode")));
            this.labelFileERR.Location = ((System.Drawing.Point)(resources.GetObject("labelFileERR.Location")));
            this.labelFileERR.Name = "labelFileERR";
            this.labelFileERR.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFileERR.RightToLeft")));
            this.labelFileERR.Size = ((System.Drawing.Size)(resources.GetObject("labelFileERR.Size")));
            this.labelFileERR.TabIndex = ((int)(resources.GetObject("labelFileERR.TabIndex")));
            this.labelFileERR.Text = resources.GetString("labelFileERR.Text");
            this.labelFileERR.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileERR.TextAlign")));
            this.labelFileERR.Visible = ((bool)(resources.GetObject("labelFileERR.Visible")));
            // 
            // frmActionWindowFMTAPIExecuteWorkPrepa
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.panelERR);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelCP);
            this.Controls.Add(this.panelHP);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "frmActionWindowFMTAPIExecuteWorkPrepa";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.panelRightMargin, 0);
            this.Controls.SetChildIndex(this.linkLabelCancel, 0);
            this.Controls.SetChildIndex(this.linkLabelApply, 0);
            this.Controls.SetChildIndex(this.linkLabelOK, 0);
            this.Controls.SetChildIndex(this.panelBottomMargin, 0);
            this.Controls.SetChildIndex(this.textBoxTrace, 0);
            this.Controls.SetChildIndex(this.panelTrace, 0);
            this.Controls.SetChildIndex(this.panelFileIn, 0);
            this.Controls.SetChildIndex(this.panelHP, 0);
            this.Controls.SetChildIndex(this.panelCP, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panelERR, 0);
            this.panelTrace.ResumeLayout(false);
            this.panelFileIn.ResumeLayout(false);
            this.panelHP.ResumeLayout(false);
            this.panelCP.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelERR.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// The path is passed as argument {0}. For example, format "HP: {0}" with path
        /// "C:\Temp\fileX" gives "HP: C:\Temp\fileX". A format holding other braces makes
        /// AppendFormat throw FormatException.
        /// </summary>
        public string FormatLabelPath(string format, string path)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat(format, path);
            return builder.ToString();
        }
        /// <summary>
        /// The temp folder plus "file" plus the GUID as 32 hex digits ("N" format), fixed for the
        /// window's life, so every run reuses and overwrites the same names.
        /// </summary>
        private string fileLocation = System.IO.Path.GetTempPath() + "file" + System.Guid.NewGuid().ToString("N");
        private string FileLocation
        {
            get
            {
                return fileLocation;
            }
        }
        protected override bool OnAction(MibeVio.Types.IBLEItem item)
        {
            // Outputs of an earlier run are removed first, so a failed run leaves no stale file
            // behind a link.
            CleanPrepaFiles();

            textBoxTrace.Clear();
            MibeVio.FMTAPI.BLEItemFMTAPIWork WORK = (MibeVio.FMTAPI.BLEItemFMTAPIWork)item;

            fenvatec.utils.OdbcSeparator SEP = new fenvatec.utils.OdbcSeparator();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
    		// A result of zero counts as success: only then are the output paths shown. The trace
    		// is displayed whatever the result.
    		long NR = WORK.ExecutePrepa( this.textBoxFile.Text, SEP.Value, FileLocation );

            DisplayTrace(WORK, NR );
            
            if ( NR != 0 )
            {
                this.labelFileHP.Text = FormatLabelPath(labelFileHPFormat,"");
                this.labelFileCP.Text = FormatLabelPath(labelFileCPFormat,"");
                this.labelFileBP.Text = FormatLabelPath(labelFileBPFormat,"");
                this.labelFileERR.Text = FormatLabelPath(labelFileERRFormat,"");
            }
            else
            {
                this.labelFileHP.Text = FormatLabelPath(labelFileHPFormat, FileLocation);
                this.labelFileCP.Text = FormatLabelPath(labelFileCPFormat, FileLocation + ".CP");
                this.labelFileBP.Text = FormatLabelPath(labelFileBPFormat, FileLocation + ".BP");
                this.labelFileERR.Text = FormatLabelPath(labelFileERRFormat, FileLocation + ".ERR");
            }
            }
            finally
            {
                // The cursor is restored even if ExecutePrepa throws; the exception then
                // propagates and base.OnAction is not called.
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
            return base.OnAction (item);
        }
        private void ViewFile( string file )
        {
            using (fenvatec.utils.dlgViewCsvFile EDF = new fenvatec.utils.dlgViewCsvFile())
            {
                // A link whose file does not exist, as after a failed run, opens nothing. The
                // using block disposes the dialog after its modal display.
                if ( new System.IO.FileInfo(file).Exists )
                {
                    EDF.Show( file );
                    EDF.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Each link opens the file with the same suffix that the label shows and that
        /// CleanPrepaFiles deletes.
        /// </summary>
        private void linkLabelFileHP_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ViewFile(FileLocation);
        }
        private void linkLabelFileCP_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ViewFile(FileLocation + ".CP");
        }
        private void linkLabelFileBP_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ViewFile(FileLocation + ".BP");
        }
        private void linkLabelFileERR_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ViewFile(FileLocation + ".ERR");
        }
    }
}
