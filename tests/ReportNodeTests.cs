/*
 * Checks ReportNode.GetParent on a three-level chain of CAD file, report file and report page
 * nodes linked through ParentNode.
 */
using GrapeCity.ActiveReports.Samples.CadReportViewer;
using Xunit;

namespace Tests
{
    public class ReportNodeTests
    {
        // Rebuild finds the CAD and report nodes above the selected one.
        [Fact]
        public void GetParentFindsTheNodeOfTheLevelAbove()
        {
            var cad = new ReportNode { Level = ReportHierarchyLevel.CadFileLevel };
            var report = new ReportNode { Level = ReportHierarchyLevel.ReportFileLevel, ParentNode = cad };
            var page = new ReportNode { Level = ReportHierarchyLevel.ReportPageLevel, ParentNode = report };
            Assert.Same(cad, page.GetParent(ReportHierarchyLevel.CadFileLevel));
            Assert.Same(report, page.GetParent(ReportHierarchyLevel.ReportFileLevel));
            // A node whose own level matches returns itself, and with no such level above, the
            // result is null.
            Assert.Same(report, report.GetParent(ReportHierarchyLevel.ReportFileLevel));
            Assert.Null(cad.GetParent(ReportHierarchyLevel.ReportFileLevel));
        }
    }
}
