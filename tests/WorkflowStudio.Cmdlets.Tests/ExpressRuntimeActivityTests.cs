using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace WorkflowStudio.Cmdlets.Tests
{
    /// <summary>A PowerShell-based activity (009's GetProcess and SortObject) in a XOML workflow on the express runtime (050).</summary>
    /// <remarks>One runtime at a time: it listens on port 808.</remarks>
    [Collection("Express runtime")]
    public class ExpressRuntimeActivityTests
    {
        private const string Runtime = "@{ServerName='localhost';ServiceName='WFSLocalHost';WindowsServiceId=-1}";
        private const string Snapin = "015_ObrotroWorkflowStudioCmdlets/bin/Debug/net48/Obrotro.WorkflowStudio.Cmdlets.dll";

        /// <summary>
        /// The runtime, started as the README starts it, runs the activities' commands on the engine stand-in beside it: the job
        /// that looks for the runtime's own process completes; one that names no running process ends with Get-Process's error.
        /// </summary>
        [Fact]
        public void ProcessActivitiesDeployedAsXomlRunOnTheExpressRuntime()
        {
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ExpressRuntimeActivityTests).Assembly.Location), "../../../../.."));
            string folder = Path.Combine(Path.GetTempPath(), "wfs-activity-" + Guid.NewGuid().ToString("N"));
            using (Process runtime = ShellTests.StartExpressRuntime(root, Path.Combine(root, "009_ObrotroWorkflowStudioCustomActiv/bin/Debug/net48"), folder))
            {
                try
                {
                    string found = Xoml(folder, "FindRuntime", "wfexpressruntime"), missing = Xoml(folder, "FindNothing", "no-such-process");
                    string started = CmdletShellRunner.Run(Snapin, null,
                        "Send-Workflow " + Runtime + " FindRuntime -FilePath " + found,
                        "Start-Workflow " + Runtime + " FindRuntime -FilePath " + found,
                        "Send-Workflow " + Runtime + " FindNothing -FilePath " + missing,
                        "Start-Workflow " + Runtime + " FindNothing -FilePath " + missing);
                    string[] jobs = Regex.Matches(started, @"JobId\s+: (\S+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                    Assert.Equal(2, jobs.Length);

                    Assert.Equal(new[] { "Completed", "Terminated" }, jobs.Select(End));
                }
                finally
                {
                    runtime.Kill();
                    runtime.WaitForExit(10000);
                    Directory.Delete(folder, true);
                }
            }
        }

        private static string Xoml(string folder, string name, string process)
        {
            string path = Path.Combine(folder, name + ".xoml");
            File.WriteAllText(path, "<SequentialWorkflowActivity x:Name=\"" + name + "\" xmlns:p=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2;"
                + "Assembly=Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null\""
                + " xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\">"
                + "<p:GetProcess x:Name=\"getProcess1\" InputProcs=\"" + process + "\" />"
                + "<p:SortObject x:Name=\"sort1\" SortProperty=\"Id\" Input=\"{ActivityBind getProcess1,Path=Output}\" /></SequentialWorkflowActivity>");
            return path;
        }

        /// <summary>The job's status as Get-Workflow reads it back, once it is no longer running.</summary>
        private static string End(string job)
        {
            string status = null;
            for (int i = 0; i < 60 && (status == null || status == "Running" || status == "Created"); i++, Thread.Sleep(1000))
            {
                Match line = Regex.Match(CmdletShellRunner.Run(Snapin, null, "Get-Workflow " + Runtime + " -JobIds " + job), @"WorkflowStatus\s+: (\S+)");
                status = line.Success ? line.Groups[1].Value : null;
            }
            return status;
        }
    }
}
