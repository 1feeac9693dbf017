/*
 * Checks through the cmdlet shell that Add-LorsaLin.HTTPService creates a service of type HTTP on
 * a server added just before it, using its own appliance fixture instance.
 */
using WorkflowStudio.Cmdlets.Tests;
using Xunit;

namespace LorsaLin.Tests
{
    public class HTTPServiceTests : IClassFixture<ApplianceFixture>
    {
        private readonly ApplianceFixture appliance;

        public HTTPServiceTests(ApplianceFixture appliance) { this.appliance = appliance; }

        // Add-LorsaLin.HTTPService adds its service as an HTTP one, which the appliance then reports.
        [Fact]
        public void HTTPServiceCmdletAddsAnHTTPService()
        {
            string output = CmdletShellRunner.Run("075_ObrotroWorkflowStudioCmdletsLors/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.LorsaLin.dll", null,
                "Initialize-LorsaLin.Connection " + appliance.NSIP + " -user nsroot -pwd secret -co -so",
                "Add-LorsaLin.Server -na web1 -addr 10.0.0.11",
                "Add-LorsaLin.HTTPService -na svc1 -Server web1 -po 80",
                "Get-LorsaLin.Service svc1");

            Assert.DoesNotContain("ERROR:", output);
            // The lazy group skips any "key : value" lines between name and servicetype, so only
            // name coming before servicetype matters, not the exact field order.
            Assert.Matches(@"name\s+: svc1\s+(\w+\s+: .*\s+)*?servicetype\s+: HTTP\s", output);
        }
    }
}
