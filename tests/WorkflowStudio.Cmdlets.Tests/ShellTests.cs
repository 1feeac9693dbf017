using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace WorkflowStudio.Cmdlets.Tests
{
    /// <summary>The snap-ins' cmdlets as the example shell (examples/CmdletShell) runs them, one command a line.</summary>
    public class ShellTests
    {
        [Fact]
        public void InstallerCmdlets_ReadTheVersionsAndPoliciesOfTheAssemblyCache()
        {
            string windir = Path.Combine(Path.GetTempPath(), "gac-" + Guid.NewGuid().ToString("N"));
            string cache = Path.Combine(windir, "assembly/GAC_MSIL");
            foreach (string entry in new[] { "Acme.Activities/1.0.0.0__0123456789abcdef", "Acme.Activities/1.1.0.0__0123456789abcdef",
                "policy.1.0.Acme.Activities/1.1.0.0__0123456789abcdef" })
                Directory.CreateDirectory(Path.Combine(cache, entry));
            try
            {
                string output = CmdletShellRunner.Run("111_ObrotroWorkflowStudioInstallerCm/bin/Debug/net48/Obrotro.WorkflowStudio.InstallerCmdlets.dll",
                    new Dictionary<string, string> { { "windir", windir } },
                    "Get-ActivityLibraryVersion Acme.Activities",
                    "Get-PublisherPolicyVersion -Name Acme.Activities",
                    "Test-AssemblyExists -Name Acme.Activities -Version 1.1",
                    "Test-AssemblyExists -Name Acme.Activities -Version 2.0",
                    "Test-AssemblyExists -Name Acme.Activities");

                string[] results = output.Replace("\r", "").Split('\n');
                Assert.Equal(new[] { "1.0.0.0", "1.1.0.0" }, new[] { results[1], results[2] }.OrderBy(v => v));
                Assert.Equal("1.0", results[4]);
                Assert.Equal(new[] { "True", "False" }, new[] { results[6], results[8] });
                Assert.Contains("FullyQualifiedErrorId : Cmdlet execution failed: No version of library specified", output);
            }
            finally
            {
                Directory.Delete(windir, true);
            }
        }

        [Fact]
        public void WorkflowCmdlets_StopExpressRuntimeWithoutOneInTheSession_ReportsItsOwnError()
        {
            string output = CmdletShellRunner.Run("015_ObrotroWorkflowStudioCmdlets/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.dll", null,
                "Stop-ExpressRuntime");

            Assert.Contains("FullyQualifiedErrorId : Specify a valid RuntimeService", output);
        }

        [Fact]
        public void DataStoreCmdlets_WithoutAConnectionInTheSession_ReportTheirOwnError()
        {
            string output = CmdletShellRunner.Run("038_ObrotroWorkflowStudioCmdletsWFSt/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.WFStore.dll", null,
                "Get-Project");

            Assert.Contains("FullyQualifiedErrorId : Parameter DSConnString must be specified.", output);
        }
    }
}
