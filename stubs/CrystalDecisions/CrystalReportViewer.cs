// Stand-in for CrystalDecisions.Windows.Forms.CrystalReportViewer (Crystal Reports WinForms viewer, not served by NuGet):
// a WinForms control that shows the page the stand-in ReportDocument renders as read-only text.
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType
    {
        None
    }

    public class CrystalReportViewer : UserControl
    {
        private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };

        public CrystalReportViewer()
        {
            Controls.Add(page);
        }

        public int ActiveViewIndex { get; set; }
        public string SelectionFormula { get; set; }
        public string ViewTimeSelectionFormula { get; set; }
        public ToolPanelViewType ToolPanelView { get; set; }
        public object ReportSource { get; set; }

        public override void Refresh()
        {
            ReportDocument report = ReportSource as ReportDocument;
            page.Lines = report != null && report.FileName != null ? report.RenderLines().ToArray() : new string[0];
            base.Refresh();
        }
    }
}
