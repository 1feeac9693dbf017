using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Xunit;

namespace WorkflowStudio.Service.Tests
{
    /// <summary>
    /// The express runtime (050) and the Windows service (055), each started as its README command
    /// starts it, run the example workflow a client deploys. Both listen on net.tcp port 808, so
    /// they run one after the other.
    /// </summary>
    public class RuntimeProgramTests
    {
        private static readonly string Xoml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MathWorkflow.xoml");
        private static readonly string Assembly = Path.Combine(RuntimeClient.WorkflowFolder, "WorkflowStudio.ExampleWorkflows.dll");

        [Fact]
        public void ExpressRuntimeRunsDeployedWorkflowsToTheirEnd()
        {
            string registry = RuntimeClient.MakeRegistry();
            using (Process process = RuntimeClient.Start("mono", "050_WorkflowExpressRuntime/bin/Debug/net48/wfexpressruntime.exe", registry, "050_WorkflowExpressRuntime/bin/Debug/net48"))
            {
                try
                {
                    RuntimeClient client = new RuntimeClient("WFSLocalHost", -1);
                    Guid[] jobs = RunJobs(client, process);
                    // In pages of one and a half times the largest deployment and of one job each (a job's records take
                    // 5 to 7 KB), the lists end on their last page and hold what one page of 1 MB holds.
                    List<CTXWFDeploymentInstance> deployed = client.ReadDeployed(1 << 20);
                    long largest = deployed.Max(d => { MemoryStream record = new MemoryStream(); new DataContractSerializer(typeof(CTXWFDeploymentInstance)).WriteObject(record, d); return record.Length; });
                    Assert.Equal(deployed.Select(d => d.DeploymentInstanceId), client.ReadDeployed(largest * 3 / 2).Select(d => d.DeploymentInstanceId));
                    Assert.Equal(jobs.OrderBy(j => j), client.ReadJobs(jobs, 9000).Select(j => j.WorkflowInstanceId).OrderBy(j => j));
                    // Read without their tracking data (so with no event arrays), the jobs still come back.
                    Assert.Equal(jobs.OrderBy(j => j), client.ReadJobs(jobs, 1 << 20, false).Select(j => j.WorkflowInstanceId).OrderBy(j => j));
                }
                finally
                {
                    if (!process.HasExited) process.Kill();
                    process.WaitForExit(10000);
                    Directory.Delete(registry, true);
                }
            }
        }

        // With AutoExit the express runtime stays open for its client, and ends once the job it runs has ended.
        [Fact]
        public void ExpressRuntimeWithAutoExitEndsAfterItsJob()
        {
            string registry = RuntimeClient.MakeRegistry();
            using (Process process = RuntimeClient.Start("mono", "050_WorkflowExpressRuntime/bin/Debug/net48/wfexpressruntime.exe WFSLocalHost AutoExit", registry, "050_WorkflowExpressRuntime/bin/Debug/net48"))
            {
                try
                {
                    RuntimeClient client = new RuntimeClient("WFSLocalHost", -1);
                    client.WaitUntilListening(process);
                    client.Run(client.DeployAssembly("WorkflowStudio.ExampleWorkflows.MathWorkflow", Assembly), new Dictionary<string, object> { { "First", "4" }, { "Second", "6" }, { "Divisor", "4" } });
                    Assert.True(process.WaitForExit(60000), "the runtime did not end after its job");
                }
                finally
                {
                    if (!process.HasExited) process.Kill();
                    process.WaitForExit(10000);
                    Directory.Delete(registry, true);
                }
            }
        }

        // A client's first call after the start may be its subscription for events.
        [Fact]
        public void ExpressRuntimeTakesASubscriptionForEventsAsItsFirstCall()
        {
            string registry = RuntimeClient.MakeRegistry();
            using (Process process = RuntimeClient.Start("mono", "050_WorkflowExpressRuntime/bin/Debug/net48/wfexpressruntime.exe", registry, "050_WorkflowExpressRuntime/bin/Debug/net48"))
            {
                try
                {
                    new RuntimeClient("WFSLocalHost", -1).SubscribeWhenListening(process);
                }
                finally
                {
                    if (!process.HasExited) process.Kill();
                    process.WaitForExit(10000);
                    Directory.Delete(registry, true);
                }
            }
        }

        [Fact]
        public void WindowsServiceRunsDeployedWorkflowsToTheirEnd()
        {
            string registry = RuntimeClient.MakeRegistry();
            string lockFile = Path.Combine(registry, "wfs.lock");
            using (Process process = RuntimeClient.Start("mono-service", "--no-daemon -d:055_ObrotroWorkflowStudioServicesWin/bin/Debug/net48 -l:" + lockFile + " WFS.WorkflowHost.exe WFSTest 1", registry, "055_ObrotroWorkflowStudioServicesWin/bin/Debug/net48"))
            {
                try
                {
                    RunJobs(new RuntimeClient("WFSTest", 1), process);
                }
                finally
                {
                    // mono-service runs in the foreground (--no-daemon): ending its process ends the service.
                    if (!process.HasExited) process.Kill();
                    process.WaitForExit(10000);
                    Directory.Delete(registry, true);
                }
            }
        }

        /// <summary>
        /// The assembly workflow completes with its tracking records and output, fails terminated
        /// with the activity's error when its division fails, and its XOML form completes too.
        /// </summary>
        private static Guid[] RunJobs(RuntimeClient client, Process process)
        {
            client.WaitUntilListening(process);
            CTXWFDeploymentInstance assembly = client.DeployAssembly("WorkflowStudio.ExampleWorkflows.MathWorkflow", Assembly);

            GALRETIATrackingWorkflowInstance job = client.WaitForEnd(client.Run(assembly, new Dictionary<string, object> { { "First", "4" }, { "Second", "6" }, { "Divisor", "4" } }));
            Assert.Equal(WorkflowStatus.Completed, job.WorkflowStatus);
            Assert.Equal("2.5", job.UserEvents.Single(u => u.DataName == "Result").DataValue.ToString());
            Assert.Equal(new[] { "MathWorkflow", "add", "divide", "report" }, job.ActivityEvents.Select(a => a.QualifiedName).Distinct().OrderBy(n => n, StringComparer.Ordinal));
            Guid completed = job.WorkflowInstanceId;

            job = client.WaitForEnd(client.Run(assembly, new Dictionary<string, object> { { "First", "4" }, { "Second", "6" }, { "Divisor", "0" } }));
            Assert.Equal(WorkflowStatus.Terminated, job.WorkflowStatus);
            Assert.Contains(job.WorkflowEvents, w => w.ErrorMsg == "An error occurred: Cannot divide by zero.");
            Assert.Empty(job.UserEvents);
            Guid terminated = job.WorkflowInstanceId;

            CTXWFDeploymentInstance xoml = client.DeployXoml("MathWorkflowXoml", Xoml);
            job = client.WaitForEnd(client.Run(xoml, new Dictionary<string, object>()));
            Assert.Equal(WorkflowStatus.Completed, job.WorkflowStatus);
            Assert.Equal("1", job.UserEvents.Single(u => u.DataName == "Result").DataValue.ToString());
            return new[] { completed, terminated, job.WorkflowInstanceId };
        }
    }
}
