using System.Threading;
using Alnotor.Diagnostics;
using Xunit;

namespace Enterprise.Tests
{
    public class AlnotorDiagnosticsTests
    {
        [Fact]
        public void DiagnosticsSessionRecordsNestedActionsAndChargesChildTimeToParent()
        {
            ExternalInterface.BeginDiagnostics();
            ExternalInterface.OnActionBegin("parent", "Parent", "OperationAction");
            ExternalInterface.OnActionBegin("child", "Child", "VisualUserAction");
            Thread.Sleep(30);
            ExternalInterface.OnActionEnd("child", ExternalInterface.GetActionPerformanceInfo("parent"));
            ExternalInterface.OnActionEnd("parent", null);

            var parent = ExternalInterface.GetActionPerformanceInfo("parent");
            var child = ExternalInterface.GetActionPerformanceInfo("child");
            Assert.Equal(1, child.CallCount);
            Assert.True(child.TotalTime >= 20);
            Assert.Equal(child.TotalTime, parent.TotalTimeInnerMethods);

            string report = ExternalInterface.EndDiagnostics();
            Assert.Contains("parent;1;" + parent.TotalTime + ";" + (parent.TotalTime - child.TotalTime) + ";", report);
            Assert.Contains("child;1;" + child.TotalTime + ";", report);
            Assert.Null(ExternalInterface.GetActionPerformanceInfo("parent"));
        }
    }
}
