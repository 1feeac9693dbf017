/*
 * Runs the installer snap-in's cmdlets through the example shell against an assembly cache made of
 * empty folders under a fresh windir. The folders use the GAC_MSIL layout of name/version__token
 * and include publisher policy folders for a second library whose name extends the first. Output
 * lines are checked by index, so each command's prompt echo and error block must keep its line
 * count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace WorkflowStudio.Cmdlets.Tests
{
    /// <summary>The installer snap-in's cmdlets, as the example shell runs them, on names that point at one library among several.</summary>
    public class InstallerCmdletsTests
    {
        [Fact]
        public void InstallerCmdlets_KeepToTheLibraryNamed_AndRefuseAStrongNameThatDoesNotParse()
        {
            // The shell gets this folder as windir, so the cmdlets look for the cache under it
            // rather than under the system's.
            string windir = Path.Combine(Path.GetTempPath(), "gac-" + Guid.NewGuid().ToString("N"));
            string cache = Path.Combine(windir, "assembly/GAC_MSIL");
            foreach (string entry in new[] { "Acme.Activities/1.0.0.0__0123456789abcdef", "Acme.Tools/2.0.0.0__0123456789abcdef",
                "policy.1.0.Acme.Activities/1.1.0.0__0123456789abcdef", "policy.3.0.Acme.Activities.Extra/3.1.0.0__0123456789abcdef" })
                Directory.CreateDirectory(Path.Combine(cache, entry));
            try
            {
                string output = CmdletShellRunner.Run("111_ObrotroWorkflowStudioInstallerCm/bin/Debug/net48/Obrotro.WorkflowStudio.InstallerCmdlets.dll",
                    new Dictionary<string, string> { { "windir", windir } },
                    "Get-PublisherPolicyVersion -Name Acme.Activities",
                    "Get-ActivityLibraryVersion -sn Acme.Activities",
                    "Test-AssemblyExists -PolicyAssembly -sn Acme.Activities",
                    "Get-PublisherPolicyVersion -sn Acme.Activities");

                string[] results = output.Replace("\r", "").Split('\n');
                // The prompt echo comes first, so results[1] is the first command's answer. It
                // must be 1.0, from the named library's policy.1.0 folder, not 3.0 from the
                // library whose name extends it.
                Assert.Equal("1.0", results[1]);
                Assert.Equal("PS> Get-ActivityLibraryVersion -sn Acme.Activities", results[2]);
                // Each refused command prints its prompt, and its FullyQualifiedErrorId line comes
                // three lines later. Each cmdlet refuses a bare name given with -sn with its own
                // message.
                Assert.EndsWith("FullyQualifiedErrorId : Cmdlet execution failed: Neither a strong assembly name nor a fusion assembly name is specified", results[5]);
                Assert.Equal("PS> Test-AssemblyExists -PolicyAssembly -sn Acme.Activities", results[6]);
                Assert.EndsWith("FullyQualifiedErrorId : Cmdlet execution failed: No version of library specified", results[9]);
                Assert.Equal("PS> Get-PublisherPolicyVersion -sn Acme.Activities", results[10]);
                Assert.EndsWith("FullyQualifiedErrorId : Cmdlet execution failed: No library name specified", results[13]);
            }
            finally
            {
                // Deleted recursively whatever the outcome, so cache folders do not pile up in the
                // temp directory.
                Directory.Delete(windir, true);
            }
        }
    }
}
