using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.IO;


namespace fenvatec
{
	/// <summary>
	/// Summary description for dlgAbout.
	/// </summary>
	public class dlgAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelProductName;
		private System.Windows.Forms.Panel panelMarginTop;
		private System.Windows.Forms.Panel panelMarginLeft;
		private System.Windows.Forms.Label labelCopyright;
		private System.Windows.Forms.Label labelBFL;
		private System.Windows.Forms.PictureBox pictureBoxXRT;
		private System.Windows.Forms.Panel panelBottom;
        private fenvatec.Controls.LinkButton linkButtonValidate;
        private Label labelWarning;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public dlgAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// NEW SPEC : La version affichée est la version de l'application
			labelProductName.Text = string.Format(labelProductName.Text, Application.ProductName, FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion);

			object[] attributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true);
			if (attributes.Length > 0)
			{
				AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)attributes[0];
				labelCopyright.Text = String.Format(labelCopyright.Text, copyright.Copyright);
			}
			else
			{
				labelCopyright.Text = "";
			}

			// Get BFL (Bas Free library) version (but apifmtloc16.dll doesn't exists anymore...)
		    try
            {
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\..\\apifmtloc16.dll");
                labelBFL.Text = string.Format("{0} ({1})", info.ProductName, info.FileVersion.Replace(", ", "."));
            }
            catch (FileNotFoundException) 
            {
                //Not found, do not display
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only when disposing is true, not when this is
			// called from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgAbout));
            this.labelProductName = new System.Windows.Forms.Label();
            this.panelMarginTop = new System.Windows.Forms.Panel();
            this.panelMarginLeft = new System.Windows.Forms.Panel();
            this.pictureBoxXRT = new System.Windows.Forms.PictureBox();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelBFL = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.linkButtonValidate = new fenvatec.Controls.LinkButton();
            this.labelWarning = new System.Windows.Forms.Label();
            this.panelMarginLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxXRT)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelProductName
            // 
            this.labelProductName.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelProductName.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProductName.Location = new System.Drawing.Point(160, 20);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(478, 32);
            this.labelProductName.TabIndex = 0;
            this.labelProductName.Text = "{0} ({1})";
            // 
            // panelMarginTop
            // 
            this.panelMarginTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMarginTop.Location = new System.Drawing.Point(0, 0);
            this.panelMarginTop.Name = "panelMarginTop";
            this.panelMarginTop.Size = new System.Drawing.Size(638, 20);
            this.panelMarginTop.TabIndex = 1;
            // 
            // panelMarginLeft
            // 
            this.panelMarginLeft.Controls.Add(this.pictureBoxXRT);
            this.panelMarginLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelMarginLeft.Location = new System.Drawing.Point(0, 20);
            this.panelMarginLeft.Name = "panelMarginLeft";
            this.panelMarginLeft.Size = new System.Drawing.Size(160, 354);
            this.panelMarginLeft.TabIndex = 2;
            // 
            // pictureBoxXRT
            // 
            this.pictureBoxXRT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxXRT.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxXRT.Image")));
            this.pictureBoxXRT.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxXRT.Name = "pictureBoxXRT";
            this.pictureBoxXRT.Size = new System.Drawing.Size(160, 354);
            this.pictureBoxXRT.TabIndex = 0;
            this.pictureBoxXRT.TabStop = false;
            // 
            // labelCopyright
            // 
            this.labelCopyright.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCopyright.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCopyright.Location = new System.Drawing.Point(160, 52);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(478, 32);
            this.labelCopyright.TabIndex = 3;
            this.labelCopyright.Text = "{0}. All rights reserved.";
            // 
            // labelBFL
            // 
            this.labelBFL.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelBFL.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBFL.Location = new System.Drawing.Point(160, 82);
            this.labelBFL.Name = "labelBFL";
            this.labelBFL.Size = new System.Drawing.Size(478, 32);
            this.labelBFL.TabIndex = 4;
            this.labelBFL.Text = "";
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.linkButtonValidate);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(160, 334);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(478, 40);
            this.panelBottom.TabIndex = 5;
            // 
            // linkButtonValidate
            // 
            this.linkButtonValidate.BackColor = System.Drawing.SystemColors.Window;
            this.linkButtonValidate.Dock = System.Windows.Forms.DockStyle.Right;
            this.linkButtonValidate.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonValidate.Image")));
            this.linkButtonValidate.LinkText = "OK";
            this.linkButtonValidate.Location = new System.Drawing.Point(374, 0);
            this.linkButtonValidate.Name = "linkButtonValidate";
            this.linkButtonValidate.Size = new System.Drawing.Size(104, 32);
            this.linkButtonValidate.TabIndex = 7;
            this.linkButtonValidate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkButtonValidate_LinkClicked);
            // 
            // labelWarning
            // 
            this.labelWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelWarning.Location = new System.Drawing.Point(160, 240);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(478, 64);
            this.labelWarning.TabIndex = 6;
            this.labelWarning.Text = resources.GetString("labelWarning.Text");
            // 
            // dlgAbout
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(638, 374);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.labelBFL);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.panelMarginLeft);
            this.Controls.Add(this.panelMarginTop);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "dlgAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Contoso XRT Solutions Common Services-Administration";
            this.panelMarginLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxXRT)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void linkButtonValidate_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Close();
		}
	}
}
