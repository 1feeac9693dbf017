using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.Services.Clients.ChannelGenerator;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;
using Xunit;

namespace WorkflowStudio.Service.Tests
{
    /// <summary>
    /// Talks to a running workflow runtime over its WCF contract as a client does: deploys a
    /// workflow (an assembly with its missing references, or a XOML file by path), starts a job
    /// and reads the job's tracking records until it ends.
    /// </summary>
    internal sealed class RuntimeClient
    {
        internal static readonly string Repository = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        internal static readonly string WorkflowFolder = Path.Combine(Repository, "tests/WorkflowStudio.Service.Tests/Workflow/bin/Debug/net48");

        private const int Chunk = 15000;
        private readonly GALRETIAWorkflowRuntime runtime = new GALRETIAWorkflowRuntime();

        internal RuntimeClient(string serviceName, int serviceId)
        {
            runtime.ServerName = Environment.MachineName;
            runtime.ServiceName = serviceName;
            runtime.WindowsServiceId = serviceId;
        }

        /// <summary>The registry a runtime process reads: the activity libraries' folder as its assembly search path.</summary>
        internal static string MakeRegistry()
        {
            string registry = Path.Combine(Path.GetTempPath(), "wfs-registry-" + Guid.NewGuid().ToString("N"));
            string key = Path.Combine(registry, "LocalMachine/software/obrotro/workflow studio");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values>\n<value name=\"SearchPath\" type=\"string\">" + WorkflowFolder + "</value>\n</values>\n");
            return registry;
        }

        /// <summary>
        /// Starts a runtime program from the repository root. Its XML tracking store (beside the
        /// program) is removed first: the store saves its index at most every 15 seconds, so a
        /// runtime ended before that leaves records that a later run would mix with its own.
        /// </summary>
        internal static Process Start(string fileName, string arguments, string registry, string programFolder)
        {
            string tracking = Path.Combine(Repository, programFolder, "Tracking");
            if (Directory.Exists(tracking)) Directory.Delete(tracking, true);
            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments);
            info.UseShellExecute = false;
            info.WorkingDirectory = Repository;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        /// <summary>A channel from the client endpoints beside the contracts assembly, as the cmdlets get one.</summary>
        private IWCFWorkflowService Open()
        {
            for (int attempt = 1; ; attempt++)
            {
                IWCFWorkflowService channel = new WCFChannelGenerator().GetWorkflowServiceChannel("localhost", runtime.ServiceName);
                ICommunicationObject opening = (ICommunicationObject)channel;
                // Mono's net.tcp client at times waits for ever for the service's answer to its preamble: such an open is
                // abandoned and made again.
                IAsyncResult open = opening.BeginOpen(null, null);
                if (open.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(20)) || attempt == 3)
                {
                    opening.EndOpen(open);
                    return channel;
                }
                opening.Abort();
            }
        }

        private static void Close(IWCFWorkflowService channel)
        {
            ((ICommunicationObject)channel).Close();
        }

        /// <summary>Waits until the runtime answers on its endpoint.</summary>
        internal void WaitUntilListening(Process process)
        {
            for (int i = 0; i < 120; i++)
            {
                Assert.False(process.HasExited, "the runtime exited with " + (process.HasExited ? process.ExitCode : 0));
                try
                {
                    IWCFWorkflowService channel = Open();
                    channel.GetRunningWorkflowCount();
                    Close(channel);
                    return;
                }
                catch (Exception e) when (e is CommunicationException || e is TimeoutException || e is System.Net.Sockets.SocketException) { }
                Thread.Sleep(500);
            }
            Assert.True(false, "the runtime " + runtime.ServiceName + " does not answer");
        }

        /// <summary>
        /// Subscribes for the runtime's events on its events endpoint (port 8809 under Mono), as the
        /// designer does, once the runtime listens there: the subscription is the runtime's first call.
        /// </summary>
        internal void SubscribeWhenListening(Process process)
        {
            NetTcpBinding binding = new NetTcpBinding();
            binding.OpenTimeout = binding.SendTimeout = TimeSpan.FromSeconds(20);
            for (int i = 0; i < 120; i++)
            {
                Assert.False(process.HasExited, "the runtime exited with " + (process.HasExited ? process.ExitCode : 0));
                DuplexChannelFactory<IWorkflowEventClient> factory = new DuplexChannelFactory<IWorkflowEventClient>(new InstanceContext(new EventSink()), binding, "net.tcp://localhost:8809/" + runtime.ServiceName + "/Events/");
                try
                {
                    factory.CreateChannel().SubscribeForEvents(new SubscribeForEventsRequest(new TrackingProfileDictionary()));
                    factory.Close();
                    return;
                }
                catch (Exception e) when (!(e is FaultException) && (e is CommunicationException || e is TimeoutException || e is System.Net.Sockets.SocketException)) { factory.Abort(); }
                Thread.Sleep(500);
            }
            Assert.True(false, "the runtime " + runtime.ServiceName + " does not answer on its events endpoint");
        }

        private sealed class EventSink : IWorkflowEventClientCallback
        {
            public void EventNotification(EventNotificationRequest eventNotificationRequest) { }
        }

        internal CTXWFDeploymentInstance DeployAssembly(string workflowName, string assemblyPath)
        {
            DeployWorkflowRequest request = new DeployWorkflowRequest(new[] { runtime }, workflowName, File.ReadAllBytes(assemblyPath), null, null, "");
            return Deploy(request);
        }

        internal CTXWFDeploymentInstance DeployXoml(string workflowName, string xomlPath)
        {
            return Deploy(new DeployWorkflowRequest(new[] { runtime }, workflowName, null, null, null, xomlPath));
        }

        private CTXWFDeploymentInstance Deploy(DeployWorkflowRequest request)
        {
            IWCFWorkflowService channel = Open();
            channel.DeployWorkflowBegin(request);
            foreach (string missing in channel.GetMissingRefAssemblies().RefAssemblyNames)
            {
                // The client sends each reference the runtime cannot find (those it holds).
                string file = Path.Combine(WorkflowFolder, missing.Substring(0, missing.IndexOf(',')) + ".dll");
                byte[] bytes = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                for (int offset = 0; offset < bytes.Length; offset += Chunk)
                {
                    // In chunks that fit the binding's message size, as the cmdlets send them.
                    byte[] chunk = new byte[Math.Min(Chunk, bytes.Length - offset)];
                    Array.Copy(bytes, offset, chunk, 0, chunk.Length);
                    channel.PassMoreBytes(new PassMoreBytesRequest("RefAssembly:" + missing, chunk));
                }
            }
            CTXWFDeploymentInstance deployed = channel.DeployWorkflowEnd().WFDeployment.Single();
            Close(channel);
            return deployed;
        }

        /// <summary>Starts the deployed workflow now with the parameters; returns the started instance.</summary>
        internal GALRETIAWorkflowInstance Run(CTXWFDeploymentInstance deployed, Dictionary<string, object> parameters)
        {
            ScheduleWorkflowRequest request = new ScheduleWorkflowRequest();
            request.WorkflowRuntime = new[] { runtime };
            request.DeploymentInstanceId = deployed.DeploymentInstanceId;
            request.WorkflowStrongName = deployed.WorkflowStrongName;
            request.WorkflowName = deployed.WorkflowName;
            request.JobId = deployed.ScheduledWorkflowInstance[0].JobId;
            request.RunImmediately = true;
            request.WorkflowParameterDictionary = new StringObjectDictionary();
            foreach (KeyValuePair<string, object> parameter in parameters) request.WorkflowParameterDictionary.ObjectDictionary.Add(parameter.Key, parameter.Value);
            IWCFWorkflowService channel = Open();
            GALRETIAWorkflowInstance started = channel.ScheduleWorkflow(request).Workflow.Single();
            Close(channel);
            return started;
        }

        /// <summary>
        /// The deployed workflows, read as Get-DeployedWorkflow reads them: in pages of at most maxSize
        /// bytes, the next one asked for while the last says there are more.
        /// </summary>
        internal List<CTXWFDeploymentInstance> ReadDeployed(long maxSize)
        {
            GetDeployedWorkflowRequest request = new GetDeployedWorkflowRequest();
            request.MaxClientMessageSize = maxSize;
            IWCFWorkflowService channel = Open();
            GetDeployedWorkflowResponse page = channel.GetDeployedWorkflow(request);
            List<CTXWFDeploymentInstance> deployed = new List<CTXWFDeploymentInstance>(page.DeployedWorkflowInstance);
            // As the cmdlet does, every later page is asked for with the first page's ClientID.
            GetNextDeployedWorkflowsRequest next = new GetNextDeployedWorkflowsRequest(page.ClientID, maxSize);
            while (page.MoreInstances)
            {
                page = channel.GetNextDeployedWorkflows(next);
                Assert.True(page != null, "a page was said to follow the last one");
                deployed.AddRange(page.DeployedWorkflowInstance);
            }
            Close(channel);
            return deployed;
        }

        /// <summary>The jobs' tracked instances, read as Get-Workflow reads them: in pages of at most maxSize bytes.</summary>
        internal List<GALRETIATrackingWorkflowInstance> ReadJobs(Guid[] instanceIds, long maxSize, bool includeTrackingData = true)
        {
            WorkflowsInRuntime query = new WorkflowsInRuntime();
            query.WorkflowRuntime = runtime;
            query.WorkflowInstanceIds = instanceIds;
            GetWorkflowRequest request = new GetWorkflowRequest(new[] { query }, null);
            request.MaxClientMessageSize = maxSize;
            request.IncludeTrackingData = includeTrackingData;
            IWCFWorkflowService channel = Open();
            GetWorkflowResponse page = channel.GetWorkflow(request);
            List<GALRETIATrackingWorkflowInstance> jobs = new List<GALRETIATrackingWorkflowInstance>(page.TrackingWorkflowInstance);
            GetNextWorkflowsRequest next = new GetNextWorkflowsRequest(page.ClientID);
            while (page.MoreInstances)
            {
                page = channel.GetNextWorkflows(next);
                Assert.True(page != null, "a page was said to follow the last one");
                jobs.AddRange(page.TrackingWorkflowInstance);
            }
            Close(channel);
            return jobs;
        }

        /// <summary>Reads the instance's tracking records until it has completed or been terminated.</summary>
        internal GALRETIATrackingWorkflowInstance WaitForEnd(GALRETIAWorkflowInstance instance)
        {
            for (int i = 0; i < 120; i++)
            {
                WorkflowsInRuntime query = new WorkflowsInRuntime();
                query.WorkflowRuntime = runtime;
                query.WorkflowInstanceIds = new[] { instance.WorkflowInstanceId };
                IWCFWorkflowService channel = Open();
                GetWorkflowResponse response = channel.GetWorkflow(new GetWorkflowRequest(new[] { query }, null));
                Close(channel);
                GALRETIATrackingWorkflowInstance tracked = response == null || response.TrackingWorkflowInstance == null ? null : response.TrackingWorkflowInstance.FirstOrDefault(t => t != null);
                if (tracked != null && (tracked.WorkflowStatus == WorkflowStatus.Completed || tracked.WorkflowStatus == WorkflowStatus.Terminated))
                {
                    return tracked;
                }
                Thread.Sleep(500);
            }
            Assert.True(false, "the job did not end");
            return null;
        }
    }
}
