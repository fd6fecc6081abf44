/*
 * Shows one tree node per database factory of the product given through the write-only Product
 * property, each with three child lines built from localized format strings. The constructor runs
 * InitializeComponent, which loads the layout and texts from resources. Only after that may
 * Product be set, because the setter formats label.Text and fills treeViewConfigurations.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using fenvatec.UserAssistanceWindows;
using MibeVio.Log;

namespace fenvatec.Wizards
{
    public class UserAssistanceWindowConfigurations : UserAssistanceWindow
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panelWorkspace;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.TreeView treeViewConfigurations;

        private MibeVio.Database.Product product;

        #region Constructor
        public UserAssistanceWindowConfigurations()
        {
            InitializeComponent();
        }
        #endregion


        /// <summary>
        /// Designer components are released only on an explicit dispose, and the base Dispose is
        /// always called afterwards.
        /// </summary>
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

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserAssistanceWindowConfigurations));
            this.panelWorkspace = new System.Windows.Forms.Panel();
            this.treeViewConfigurations = new System.Windows.Forms.TreeView();
            this.label = new System.Windows.Forms.Label();
            this.panelTitle.SuspendLayout();
            this.panelWorkspace.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = ((System.Drawing.Size)(resources.GetObject("panelTitle.Size")));
            // 
            // pictureBoxValidate
            // 
            this.pictureBoxValidate.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxValidate.Location")));
            this.pictureBoxValidate.Name = "pictureBoxValidate";
            // 
            // panelTitleSep2
            // 
            this.panelTitleSep2.Location = ((System.Drawing.Point)(resources.GetObject("panelTitleSep2.Location")));
            this.panelTitleSep2.Name = "panelTitleSep2";
            // 
            // pictureBoxCancel
            // 
            this.pictureBoxCancel.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxCancel.Location")));
            this.pictureBoxCancel.Name = "pictureBoxCancel";
            // 
            // panelTitleSep1
            // 
            this.panelTitleSep1.Location = ((System.Drawing.Point)(resources.GetObject("panelTitleSep1.Location")));
            this.panelTitleSep1.Name = "panelTitleSep1";
            // 
            // panelWorkspace
            // 
            this.panelWorkspace.AccessibleDescription = resources.GetString("panelWorkspace.AccessibleDescription");
            this.panelWorkspace.AccessibleName = resources.GetString("panelWorkspace.AccessibleName");
            this.panelWorkspace.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelWorkspace.Anchor")));
            this.panelWorkspace.AutoScroll = ((bool)(resources.GetObject("panelWorkspace.AutoScroll")));
            this.panelWorkspace.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelWorkspace.AutoScrollMargin")));
            this.panelWorkspace.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelWorkspace.AutoScrollMinSize")));
            this.panelWorkspace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelWorkspace.BackgroundImage")));
            this.panelWorkspace.Controls.Add(this.treeViewConfigurations);
            this.panelWorkspace.Controls.Add(this.label);
            this.panelWorkspace.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelWorkspace.Dock")));
            this.panelWorkspace.Enabled = ((bool)(resources.GetObject("panelWorkspace.Enabled")));
            this.panelWorkspace.Font = ((System.Drawing.Font)(resources.GetObject("panelWorkspace.Font")));
            this.panelWorkspace.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelWorkspace.ImeMode")));
            this.panelWorkspace.Location = ((System.Drawing.Point)(resources.GetObject("panelWorkspace.Location")));
            this.panelWorkspace.Name = "panelWorkspace";
            this.panelWorkspace.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelWorkspace.RightToLeft")));
            this.panelWorkspace.Size = ((System.Drawing.Size)(resources.GetObject("panelWorkspace.Size")));
            this.panelWorkspace.TabIndex = ((int)(resources.GetObject("panelWorkspace.TabIndex")));
            this.panelWorkspace.Text = resources.GetString("panelWorkspace.Text");
            this.panelWorkspace.Visible = ((bool)(resources.GetObject("panelWorkspace.Visible")));
            // 
            // treeViewConfigurations
            // 
            this.treeViewConfigurations.AccessibleDescription = resources.GetString("treeViewConfigurations.AccessibleDescription");
            this.treeViewConfigurations.AccessibleName = resources.GetString("treeViewConfigurations.AccessibleName");
            this.treeViewConfigurations.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeViewConfigurations.Anchor")));
            this.treeViewConfigurations.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeViewConfigurations.BackgroundImage")));
            this.treeViewConfigurations.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewConfigurations.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeViewConfigurations.Dock")));
            this.treeViewConfigurations.Enabled = ((bool)(resources.GetObject("treeViewConfigurations.Enabled")));
            this.treeViewConfigurations.Font = ((System.Drawing.Font)(resources.GetObject("treeViewConfigurations.Font")));
            this.treeViewConfigurations.ImageIndex = ((int)(resources.GetObject("treeViewConfigurations.ImageIndex")));
            this.treeViewConfigurations.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeViewConfigurations.ImeMode")));
            this.treeViewConfigurations.Indent = ((int)(resources.GetObject("treeViewConfigurations.Indent")));
            this.treeViewConfigurations.ItemHeight = ((int)(resources.GetObject("treeViewConfigurations.ItemHeight")));
            this.treeViewConfigurations.Location = ((System.Drawing.Point)(resources.GetObject("treeViewConfigurations.Location")));
            this.treeViewConfigurations.Name = "treeViewConfigurations";
            this.treeViewConfigurations.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeViewConfigurations.RightToLeft")));
            this.treeViewConfigurations.SelectedImageIndex = ((int)(resources.GetObject("treeViewConfigurations.SelectedImageIndex")));
            this.treeViewConfigurations.Size = ((System.Drawing.Size)(resources.GetObject("treeViewConfigurations.Size")));
            this.treeViewConfigurations.TabIndex = ((int)(resources.GetObject("treeViewConfigurations.TabIndex")));
            this.treeViewConfigurations.Text = resources.GetString("treeViewConfigurations.Text");
            this.treeViewConfigurations.Visible = ((bool)(resources.GetObject("treeViewConfigurations.Visible")));
            // 
            // label
            // 
            this.label.AccessibleDescription = resources.GetString("label.AccessibleDescription");
            this.label.AccessibleName = resources.GetString("label.AccessibleName");
            this.label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label.Anchor")));
            this.label.AutoSize = ((bool)(resources.GetObject("label.AutoSize")));
            this.label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label.Dock")));
            this.label.Enabled = ((bool)(resources.GetObject("label.Enabled")));
            this.label.Font = ((System.Drawing.Font)(resources.GetObject("label.Font")));
            this.label.Image = ((System.Drawing.Image)(resources.GetObject("label.Image")));
            this.label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label.ImageAlign")));
            this.label.ImageIndex = ((int)(resources.GetObject("label.ImageIndex")));
            this.label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label.ImeMode")));
            this.label.Location = ((System.Drawing.Point)(resources.GetObject("label.Location")));
            this.label.Name = "label";
            this.label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label.RightToLeft")));
            this.label.Size = ((System.Drawing.Size)(resources.GetObject("label.Size")));
            this.label.TabIndex = ((int)(resources.GetObject("label.TabIndex")));
            this.label.Text = resources.GetString("label.Text");
            this.label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label.TextAlign")));
            this.label.Visible = ((bool)(resources.GetObject("label.Visible")));
            // 
            // UserAssistanceWindowConfigurations
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.panelWorkspace);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "UserAssistanceWindowConfigurations";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Controls.SetChildIndex(this.panelWorkspace, 0);
            this.Controls.SetChildIndex(this.panelTitle, 0);
            this.panelTitle.ResumeLayout(false);
            this.panelWorkspace.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public MibeVio.Database.Product Product
        {
            set
            {
                product = value;
                // label.Text is a resource format string that takes the product name at {0}.
                // Assign Product once: a second assignment formats text whose placeholder is
                // already filled, and the tree is not cleared before nodes are added. A null value
                // throws here.
                this.label.Text = String.Format(label.Text, product.FriendlyName);
                ResourceManager resources = new ResourceManager();
                foreach (MibeVio.Database.DatabaseFactory factory in product.DatabaseFactories)
                {
                    TreeNode node_factory = new TreeNode(factory.FriendlyName);
                    this.treeViewConfigurations.Nodes.Add(node_factory);
                    // Each factory gets three children in this order: factory availability
                    // (yes/no), then the ModelCreation and ModelUpdate texts.
                    TreeNode node_factory_available = new TreeNode (String.Format(resources.GetString ("UserAssistanceWindowConfigurations.DatabaseFactory.Available")
                        , (factory.IsFactoryAvailable) ? resources.GetString ("yes") : resources.GetString ("no")));
                    node_factory.Nodes.Add (node_factory_available);

                    // These two strings are looked up once per factory and shared by the two nodes
                    // that follow.
                    String available = resources.GetString("UserAssistanceWindowConfigurations.Available");
                    String not_available = resources.GetString("UserAssistanceWindowConfigurations.Not.Available");
                    
                    TreeNode node_factory_model_creation = new TreeNode (String.Format(resources.GetString ("UserAssistanceWindowConfigurations.ModelCreation.Available")
                        , (factory.ModelCreation.IsOperationAvailable) ? available : not_available));
                    node_factory.Nodes.Add (node_factory_model_creation);

                    TreeNode node_factory_model_update = new TreeNode (String.Format(resources.GetString ("UserAssistanceWindowConfigurations.ModelUpdate.Available")
                        , (factory.ModelUpdate.IsOperationAvailable) ? available : not_available));
                    node_factory.Nodes.Add (node_factory_model_update);
                }
            }
        }
	}
}
