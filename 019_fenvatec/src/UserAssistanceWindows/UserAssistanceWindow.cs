/*
 * Base pop-up control with a title bar whose two right-docked pictures act as buttons. Pressing
 * cancel raises Closed. Pressing validate first runs the overridable OnValidation hook, then
 * raises Validated, then raises Closed, so subclasses finish their own work before listeners
 * react. Hovering either picture turns the cursor into a hand.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MibeVio.Log;
using GarteRia;
using UMAPILib;
using MibeVio.UMAPI;

namespace fenvatec.UserAssistanceWindows {
	/// <summary>
	/// User Assistance Window in the shape of a control.
	/// </summary>
	public class UserAssistanceWindow : UserControl {
		#region Private components

		/// <summary>
		/// Title bar docked at the top, 22 pixels high. From its right edge it holds a 5-pixel gap,
		/// cancel, an 8-pixel gap and then validate.
		/// </summary>
		protected Panel panelTitle;
		protected PictureBox pictureBoxValidate;
		protected Panel panelTitleSep2;
		protected PictureBox pictureBoxCancel;
		protected Panel panelTitleSep1;
		private System.ComponentModel.Container components;

		#endregion

		public event ClosedHandler Closed;
		public event ValidatedHandler Validated;
		
		public UserAssistanceWindow() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resource being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// This method is required by Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserAssistanceWindow));
			this.panelTitle = new Panel();
			this.pictureBoxValidate = new PictureBox();
			this.panelTitleSep2 = new Panel();
			this.pictureBoxCancel = new PictureBox();
			this.panelTitleSep1 = new Panel();
			this.panelTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTitle
			// 
			this.panelTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(137)), ((System.Byte)(67)), ((System.Byte)(37)));
			this.panelTitle.Controls.Add(this.pictureBoxValidate);
			this.panelTitle.Controls.Add(this.panelTitleSep2);
			this.panelTitle.Controls.Add(this.pictureBoxCancel);
			this.panelTitle.Controls.Add(this.panelTitleSep1);
			this.panelTitle.Dock = DockStyle.Top;
			this.panelTitle.Location = new Point(0, 0);
			this.panelTitle.Name = "panelTitle";
			this.panelTitle.Size = new Size(352, 22);
			this.panelTitle.TabIndex = 12;
			// 
			// pictureBoxValidate
			// 
			this.pictureBoxValidate.Dock = DockStyle.Right;
			this.pictureBoxValidate.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxValidate.Image")));
			this.pictureBoxValidate.Location = new Point(291, 0);
			this.pictureBoxValidate.Name = "pictureBoxValidate";
			this.pictureBoxValidate.Size = new Size(24, 22);
			this.pictureBoxValidate.TabIndex = 4;
			this.pictureBoxValidate.TabStop = false;
			this.pictureBoxValidate.MouseEnter += new System.EventHandler(this.pictureBoxValidate_MouseEnter);
			this.pictureBoxValidate.MouseLeave += new System.EventHandler(this.pictureBoxValidate_MouseLeave);
			this.pictureBoxValidate.MouseDown += new MouseEventHandler(this.pictureBoxValidate_MouseDown);
			// 
			// panelTitleSep2
			// 
			this.panelTitleSep2.Dock = DockStyle.Right;
			this.panelTitleSep2.Location = new Point(315, 0);
			this.panelTitleSep2.Name = "panelTitleSep2";
			this.panelTitleSep2.Size = new Size(8, 22);
			this.panelTitleSep2.TabIndex = 3;
			// 
			// pictureBoxCancel
			// 
			this.pictureBoxCancel.Dock = DockStyle.Right;
			this.pictureBoxCancel.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCancel.Image")));
			this.pictureBoxCancel.Location = new Point(323, 0);
			this.pictureBoxCancel.Name = "pictureBoxCancel";
			this.pictureBoxCancel.Size = new Size(24, 22);
			this.pictureBoxCancel.TabIndex = 2;
			this.pictureBoxCancel.TabStop = false;
			this.pictureBoxCancel.MouseEnter += new System.EventHandler(this.pictureBoxCancel_MouseEnter);
			this.pictureBoxCancel.MouseLeave += new System.EventHandler(this.pictureBoxCancel_MouseLeave);
			this.pictureBoxCancel.MouseDown += new MouseEventHandler(this.pictureBoxCancel_MouseDown);
			// 
			// panelTitleSep1
			// 
			this.panelTitleSep1.Dock = DockStyle.Right;
			this.panelTitleSep1.Location = new Point(347, 0);
			this.panelTitleSep1.Name = "panelTitleSep1";
			this.panelTitleSep1.Size = new Size(5, 22);
			this.panelTitleSep1.TabIndex = 1;
			// 
			// UserAssistanceWindow
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.panelTitle);
			this.Name = "UserAssistanceWindow";
			this.Size = new Size(352, 208);
			this.panelTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private bool enabled = true;

		/// <summary>
		/// Only raises Closed, and only when a handler is attached; hiding or disposing the control
		/// is left to that handler.
		/// </summary>
		public void Close() {
			if ( Closed != null ) {
				Closed(this);
			}
		}

		private void pictureBoxCancel_MouseEnter(object sender, System.EventArgs e) {
			this.Cursor = Cursors.Hand;
		}

		private void pictureBoxCancel_MouseLeave(object sender, System.EventArgs e) {
			this.Cursor = Cursors.Arrow;
		}

		private void pictureBoxCancel_MouseDown(object sender, MouseEventArgs e) {
			this.Close();
		}

		private void pictureBoxValidate_MouseEnter(object sender, System.EventArgs e) {
			this.Cursor = Cursors.Hand;
		}

		private void pictureBoxValidate_MouseLeave(object sender, System.EventArgs e) {
			this.Cursor = Cursors.Arrow;
		}

		protected virtual void OnValidation() {
		}

		private void pictureBoxValidate_MouseDown(object sender, MouseEventArgs e) {
			OnValidation();
			if ( Validated != null ) {
				Validated(this);
			}
			this.Close();
		}

		/// <summary>
		/// Setting false hides the validate picture, so only cancel remains.
		/// </summary>
		public bool Enabled {
			get {
				return enabled;
			}
			set {
				enabled = value;
				pictureBoxValidate.Visible = value;
			}
		}
	}
}
