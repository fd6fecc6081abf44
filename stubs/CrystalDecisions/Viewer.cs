/*
 * Stand-in for the report runtime's CrystalDecisions.Windows.Forms viewer (the real renderer can't
 * be had here): shows the report document it is given as the stand-in's XML, read-only.
 */
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType { None }

    public class CrystalReportViewer : UserControl
    {
        private TextBox m_text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private object m_source;

        public CrystalReportViewer()
        {
            Controls.Add(m_text);
        }

        public int ActiveViewIndex { get; set; }
        public ToolPanelViewType ToolPanelView { get; set; }

        public object ReportSource
        {
            get { return m_source; }
            set
            {
                m_source = value;
                m_text.Text = ((ReportDocument)value).Render("Viewer").ToString();
            }
        }
    }
}
