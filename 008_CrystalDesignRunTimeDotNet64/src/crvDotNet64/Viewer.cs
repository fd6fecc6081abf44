/*
 * Hosts a report viewer that fills a maximized form with no tool panel; Preview binds a report's
 * engine document to the viewer and shows the form modally.
 */
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;

namespace crvDotNet64
{
    public class Viewer : Form
    {
        private System.ComponentModel.IContainer components;
        private CrystalReportViewer crystalReportViewer;

        public Viewer()
        {
            InitializeComponent();
        }

        public void Preview(CrystalDesignRunTimeDotNet64.Application.MyReport rpt,
            string Title)
        {
            Text = Title;
            crystalReportViewer.ReportSource = rpt.GetReportDocument();
            // Blocks the caller until the user closes the preview window.
            ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            crystalReportViewer = new CrystalReportViewer();
            SuspendLayout();
            // 
            // crystalReportViewer
            // 
            crystalReportViewer.ActiveViewIndex = -1;
            crystalReportViewer.BorderStyle = BorderStyle.FixedSingle;
            crystalReportViewer.Cursor = Cursors.Default;
            crystalReportViewer.Dock = DockStyle.Fill;
            crystalReportViewer.Location = new System.Drawing.Point(0, 0);
            crystalReportViewer.Name = "crystalReportViewer";
            crystalReportViewer.Size = new System.Drawing.Size(284, 261);
            crystalReportViewer.TabIndex = 0;
            crystalReportViewer.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;

            // 
            // Viewer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(284, 261);
            Controls.Add(crystalReportViewer);
            Name = "Viewer";
            WindowState = FormWindowState.Maximized;
            ResumeLayout(false);
        }
    }
}
