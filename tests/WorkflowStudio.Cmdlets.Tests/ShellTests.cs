/*
 * Runs the snap-ins' cmdlets through CmdletShellRunner and checks the text the shell prints. The
 * checks cover assembly-cache lookups against empty folders under a temporary windir, the errors
 * that cmdlets report when required input is missing, and a deploy, start and read-back cycle on a
 * live express runtime. StartExpressRuntime gives each runtime its own registry folder, launches
 * it under mono and polls port 808 through Listening until it answers. ExpressRuntimeActivityTests
 * uses it too, and the shared collection keeps xUnit from running the two classes at once. Every
 * caller must kill the returned process and delete its registry folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace WorkflowStudio.Cmdlets.Tests
{
    /// <summary>The snap-ins' cmdlets as the example shell (examples/CmdletShell) runs them, one command a line.</summary>
    [Collection("Express runtime")]
    public class ShellTests
    {
        [Fact]
        public void InstallerCmdlets_ReadTheVersionsAndPoliciesOfTheAssemblyCache()
        {
            // A fresh GUID-named folder keeps runs apart; passed as windir, it holds the cache
            // laid out as windir/assembly/GAC_MSIL.
            string windir = Path.Combine(Path.GetTempPath(), "gac-" + Guid.NewGuid().ToString("N"));
            string cache = Path.Combine(windir, "assembly/GAC_MSIL");
            // Folder names follow name/version__token: two versions of the library, plus a
            // publisher policy for 1.0 at version 1.1.0.0. The folders stay empty, so the
            // assertions rest on their names alone.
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

                // The indexes below assume each command's echoed line comes before its output: 0
                // and 3 are echoes, 1 and 2 are the versions, 4 is the policy, and 6 and 8 are the
                // two Test-AssemblyExists answers.
                string[] results = output.Replace("\r", "").Split('\n');
                Assert.Equal(new[] { "1.0.0.0", "1.1.0.0" }, new[] { results[1], results[2] }.OrderBy(v => v));
                // The policy folder "policy.1.0.Acme.Activities" yields the version it redirects
                // from, "1.0".
                Assert.Equal("1.0", results[4]);
                Assert.Equal(new[] { "True", "False" }, new[] { results[6], results[8] });
                // The last call gives no -Version, so it ends in this error, which may appear
                // anywhere in the output.
                Assert.Contains("FullyQualifiedErrorId : Cmdlet execution failed: No version of library specified", output);
            }
            finally
            {
                // Removes the whole temporary cache, even when an assertion has failed.
                Directory.Delete(windir, true);
            }
        }

        [Fact]
        public void WorkflowCmdlets_StopExpressRuntimeWithoutOneInTheSession_ReportsItsOwnError()
        {
            // A null map adds no environment variables, so the session holds no runtime for
            // Stop-ExpressRuntime to stop.
            string output = CmdletShellRunner.Run("015_ObrotroWorkflowStudioCmdlets/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.dll", null,
                "Stop-ExpressRuntime");

            Assert.Contains("FullyQualifiedErrorId : Specify a valid RuntimeService", output);
        }

        /// <summary>
        /// The express runtime (050), started as the README starts it (its own ports, 808 and 8809), deploys the example
        /// workflow that Send-Workflow sends and runs the jobs that Start-Workflow starts with parameters: Get-Workflow
        /// reads one completed and one terminated by its activity's division by zero, and reads the first from each runtime
        /// of a call that names two with a session variable; Get-DeploymentHistory reads the first job's history alone. The references that the runtime reports
        /// missing are sent as their files (the shell finds them by name on MONO_PATH, as Windows does in the assembly cache), which
        /// it keeps among its support files.
        /// </summary>
        [Fact]
        public void WorkflowCmdlets_DeployAndStartAWorkflowOnTheExpressRuntime_ReadBackEachJobsEnd()
        {
            // Walks five levels up from the test assembly's folder
            // (tests/WorkflowStudio.Cmdlets.Tests/bin/Debug/net48) to the repository root.
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ShellTests).Assembly.Location), "../../../../.."));
            string workflows = Path.Combine(root, "tests/WorkflowStudio.Service.Tests/Workflow/bin/Debug/net48");
            string registry = Path.Combine(Path.GetTempPath(), "wfs-registry-" + Guid.NewGuid().ToString("N"));
            string reference = "Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions.dll";
            // The runtime keeps the sent references in this fixed folder. Deleting any earlier
            // copy makes the byte comparison below check a file sent by this run.
            string sent = Path.Combine("/usr/share/Obrotro/Workflow Studio/Workflows/WorkflowSupportFiles", reference);
            if (File.Exists(sent))
                File.Delete(sent);
            using (Process runtime = StartExpressRuntime(root, workflows, registry))
            {
                try
                {
                    string rt = "@{ServerName='localhost';ServiceName='WFSLocalHost';WindowsServiceId=-1}";
                    string workflow = rt + " WorkflowStudio.ExampleWorkflows.MathWorkflow -AssemblyFile " + Path.Combine(workflows, "WorkflowStudio.ExampleWorkflows.dll");
                    // MONO_PATH joins the System.Workflow stub build and the workflows folder with
                    // ':'. $job (Divisor=4) should complete and $failed (Divisor=0) should
                    // terminate; the call naming two runtimes reads $job from each.
                    string output = CmdletShellRunner.Run("015_ObrotroWorkflowStudioCmdlets/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.dll",
                        new Dictionary<string, string> { { "MONO_PATH", Path.Combine(root, "stubs/System.Workflow/Runtime/bin/Debug/net48") + ":" + workflows } },
                        "Send-Workflow " + rt + " WorkflowStudio.ExampleWorkflows.MathWorkflow",
                        "Send-Workflow " + workflow,
                        "$job = Start-Workflow " + workflow + " -WorkflowParameters @{First=4;Second=6;Divisor=4}",
                        "$failed = Start-Workflow " + workflow + " -WorkflowParameters @{First=4;Second=6;Divisor=0}",
                        "Get-RunningWorkflowCount " + rt,
                        "Set-RuntimeLogging " + rt + " -SourceLevel Verbose",
                        "Get-Workflow " + rt + " -WorkflowInstance $job",
                        "Get-Workflow " + rt + " -WorkflowInstance $failed",
                        "Get-Workflow " + rt + "," + rt + " -WorkflowInstance $job -ClientSessionVariable s",
                        "Get-DeploymentHistory " + rt + " -WorkflowInstance $job");

                    Assert.Contains("FullyQualifiedErrorId : Please specify the workflow object created from either Get-ScheduledWorkflow or Get-DeploymentHistory", output);
                    Assert.Contains("WorkflowPath              : /usr/share/Obrotro/Workflow Studio/Workflows/WFSLocalHost/", output);
                    string[] lines = output.Replace("\r", "").Split('\n');
                    string[] ends = lines.Where(l => l.StartsWith("WorkflowStatus ")).ToArray();
                    // The four statuses, in call order, are $job, $failed, then $job from each of
                    // the two runtimes. The text after ": " is the value.
                    Assert.Equal(new[] { "Completed", "Terminated", "Completed", "Completed" }, ends.Select(l => l.Substring(l.IndexOf(':') + 2)));
                    // The first printed JobId line comes from the first Get-Workflow, which reads
                    // $job.
                    string jobId = lines.First(l => l.StartsWith("JobId "));
                    // SkipWhile drops everything before the echoed Get-DeploymentHistory command.
                    // Comparing from the colon on ignores column padding, and a one-element array
                    // shows that the history holds that job alone.
                    string[] history = lines.SkipWhile(l => !l.StartsWith("PS> Get-DeploymentHistory")).Where(l => l.StartsWith("JobId ")).ToArray();
                    Assert.Equal(new[] { jobId.Substring(jobId.IndexOf(':')) }, history.Select(l => l.Substring(l.IndexOf(':'))));
                    // Equal bytes show that the runtime stored the sent reference unchanged.
                    Assert.Equal(File.ReadAllBytes(Path.Combine(workflows, reference)), File.ReadAllBytes(sent));
                    // The runtime's trace file, which keeps errors alone until then, takes the calls' information entries.
                    using (StreamReader log = new StreamReader(new FileStream(Path.Combine(registry, "CWSRuntime_0.svclog"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        Assert.Contains("<SubType Name=\"Information\"", log.ReadToEnd());
                }
                finally
                {
                    // Waits up to ten seconds after the kill so the process has ended before its
                    // working folder is deleted.
                    runtime.Kill();
                    runtime.WaitForExit(10000);
                    Directory.Delete(registry, true);
                }
            }
        }

        /// <summary>The express runtime started as the README starts it, in a registry folder of its own whose SearchPath names the
        /// given folders; it listens when this returns.</summary>
        internal static Process StartExpressRuntime(string root, string searchPath, string registry)
        {
            // Mono's file-based registry maps each key to a folder under MONO_REGISTRY_PATH, with
            // the key's values in values.xml.
            string key = Path.Combine(registry, "LocalMachine/software/obrotro/workflow studio");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values>\n<value name=\"SearchPath\" type=\"string\">" + searchPath + "</value>\n</values>\n");
            // Starts the executable under mono explicitly; the quotes keep a path with spaces
            // whole.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "050_WorkflowExpressRuntime/bin/Debug/net48/wfexpressruntime.exe") + "\"");
            // Needed for the EnvironmentVariables settings below to reach the process.
            start.UseShellExecute = false;
            start.WorkingDirectory = registry;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            // Makes Mono resolve the runtime's paths without regard to case or Windows separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process runtime = Process.Start(start);
            // Tries up to 120 times at 500 ms, about a minute in all. If the runtime never
            // listens, the process is still returned and the later calls fail instead.
            for (int i = 0; i < 120 && !Listening(); i++)
                Thread.Sleep(500);
            return runtime;
        }

        /// <summary>
        /// A refused connection raises SocketException and reads as not listening; a successful one
        /// is closed at once.
        /// </summary>
        private static bool Listening()
        {
            try
            {
                using (new TcpClient("localhost", 808))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        [Fact]
        public void DataStoreCmdlets_WithoutAConnectionInTheSession_ReportTheirOwnError()
        {
            // Get-Project is called with no DSConnString and no connection in the session.
            string output = CmdletShellRunner.Run("038_ObrotroWorkflowStudioCmdletsWFSt/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.WFStore.dll", null,
                "Get-Project");

            Assert.Contains("FullyQualifiedErrorId : Parameter DSConnString must be specified.", output);
        }

        [Fact]
        public void DataStoreCmdlets_MoveProjectWithoutANewCategory_IsRejectedBeforeTheStore()
        {
            // Only -WorkflowID is given, so the cmdlet reports the parameters it lacks.
            string output = CmdletShellRunner.Run("038_ObrotroWorkflowStudioCmdletsWFSt/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.WFStore.dll", null,
                "Move-Project -WorkflowID 5");

            Assert.Contains("FullyQualifiedErrorId : Parameters DSConnString, Name (or ProjectID) and newCategoryName must be specified.", output);
        }
    }
}
