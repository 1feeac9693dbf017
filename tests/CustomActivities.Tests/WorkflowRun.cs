using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Tracking;
using System.Xml;
using Xunit;

namespace CustomActivities.Tests
{
    /// <summary>Runs a XOML workflow on the WF3 stand-in and keeps the user data its activities track.</summary>
    internal sealed class WorkflowRun : TrackingService
    {
        private readonly List<UserTrackingRecord> records = new List<UserTrackingRecord>();

        public EventArgs Result { get; private set; }

        public List<object> UserData(string key)
        {
            lock (records) return records.FindAll(r => r.UserDataKey == key).ConvertAll(r => r.UserData);
        }

        public static WorkflowRun Start(string xoml, Action<WorkflowRuntime> services = null)
        {
            return Start(runtime => runtime.CreateWorkflow(XmlReader.Create(new StringReader(xoml))), services);
        }

        public static WorkflowRun Start(Type workflow, Dictionary<string, object> parameters)
        {
            return Start(runtime => runtime.CreateWorkflow(workflow, parameters, Guid.NewGuid()), null);
        }

        private static WorkflowRun Start(Func<WorkflowRuntime, WorkflowInstance> create, Action<WorkflowRuntime> services)
        {
            WorkflowRun run = new WorkflowRun();
            using (WorkflowRuntime runtime = new WorkflowRuntime())
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                runtime.AddService(run);
                if (services != null) services(runtime);
                runtime.WorkflowCompleted += (s, e) => { run.Result = e; done.Set(); };
                runtime.WorkflowTerminated += (s, e) => { run.Result = e; done.Set(); };
                runtime.StartRuntime();
                create(runtime).Start();
                Assert.True(done.WaitOne(30000), "the workflow did not end");
            }
            return run;
        }

        protected override bool TryGetProfile(Type workflowType, out TrackingProfile profile)
        {
            profile = GetProfile(workflowType, null);
            return true;
        }

        protected override TrackingProfile GetProfile(Type workflowType, Version profileVersionId)
        {
            TrackingProfile profile = new TrackingProfile { Version = new Version(1, 0) };
            UserTrackPoint point = new UserTrackPoint();
            point.MatchingLocations.Add(new UserTrackingLocation { ActivityType = typeof(Activity), MatchDerivedActivityTypes = true, ArgumentType = typeof(object), MatchDerivedArgumentTypes = true });
            profile.UserTrackPoints.Add(point);
            return profile;
        }

        protected override TrackingProfile GetProfile(Guid workflowInstanceId)
        {
            return GetProfile(null, null);
        }

        protected override bool TryReloadProfile(Type workflowType, Guid workflowInstanceId, out TrackingProfile profile)
        {
            profile = null;
            return false;
        }

        protected override TrackingChannel GetTrackingChannel(TrackingParameters parameters)
        {
            return new Channel(this);
        }

        private sealed class Channel : TrackingChannel
        {
            private readonly WorkflowRun run;

            public Channel(WorkflowRun run)
            {
                this.run = run;
            }

            protected override void Send(TrackingRecord record)
            {
                UserTrackingRecord user = record as UserTrackingRecord;
                if (user != null) lock (run.records) run.records.Add(user);
            }

            protected override void InstanceCompletedOrTerminated() { }
        }
    }
}
