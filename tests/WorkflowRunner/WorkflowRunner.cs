/*
 * Runs one workflow in a fresh WorkflowRuntime and blocks until it completes or terminates,
 * keeping the ending event args in Result. The runner registers itself as the runtime's tracking
 * service. Its profile asks for every user tracking record from any activity with any argument
 * type. Each channel it hands out appends those records to the shared records list under a lock.
 * Tests then call Completed to assert a normal end and UserData to read what the activities
 * tracked under a key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Tracking;
using System.Xml;
using Xunit;

namespace WorkflowRuns
{
    /// <summary>
    /// Runs a workflow on the WF3 stand-in as the runtime gets it (markup, or a compiled workflow type with its parameters),
    /// keeps how it ended and the user data its activities track. Linked into each test project that runs workflows.
    /// </summary>
    internal sealed class WorkflowRunner : TrackingService
    {
        /// <summary>
        /// Flow appends these declarations to the root element, so steps can use the workflow
        /// elements and x: attributes without declaring them.
        /// </summary>
        private const string Markup = " xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\"";

        /// <summary>
        /// Shared by every channel the runtime asks for; each access locks on the list itself.
        /// </summary>
        private readonly List<UserTrackingRecord> records = new List<UserTrackingRecord>();

        /// <summary>
        /// Holds WorkflowCompletedEventArgs or WorkflowTerminatedEventArgs, set by whichever
        /// runtime event ended the run.
        /// </summary>
        public EventArgs Result { get; private set; }

        /// <summary>The completed workflow; a terminated one fails the test with its error.</summary>
        public WorkflowCompletedEventArgs Completed()
        {
            WorkflowTerminatedEventArgs terminated = Result as WorkflowTerminatedEventArgs;
            // The terminated run's exception becomes the assertion message, so a failed run shows
            // the workflow's own error rather than a type mismatch.
            Assert.True(terminated == null, terminated == null ? null : terminated.Exception.ToString());
            return Assert.IsType<WorkflowCompletedEventArgs>(Result);
        }

        public List<object> UserData(string key)
        {
            // Locked because channels add records from the runtime's threads; the result is a new
            // list, in the order the records were added.
            lock (records) return records.FindAll(r => r.UserDataKey == key).ConvertAll(r => r.UserData);
        }

        /// <summary>A sequential workflow named Flow of the given steps; xmlns declares their clr-namespaces.</summary>
        public static string Flow(string xmlns, string steps)
        {
            // For example, Flow("xmlns:a=\"clr-namespace:N\"", "<a:Step/>") gives a root named
            // Flow holding one step, with the caller's declarations before Markup's.
            return "<SequentialWorkflowActivity x:Name=\"Flow\" " + xmlns + Markup + ">" + steps + "</SequentialWorkflowActivity>";
        }

        public static WorkflowRunner Start(string xoml, Action<WorkflowRuntime> services = null)
        {
            // The workflow is built from the markup text through an XmlReader, not from a compiled
            // type.
            return Start(runtime => runtime.CreateWorkflow(XmlReader.Create(new StringReader(xoml))), services);
        }

        public static WorkflowRunner Start(Type workflow, Dictionary<string, object> parameters)
        {
            // A new Guid gives each run its own instance id.
            return Start(runtime => runtime.CreateWorkflow(workflow, parameters, Guid.NewGuid()), null);
        }

        private static WorkflowRunner Start(Func<WorkflowRuntime, WorkflowInstance> create, Action<WorkflowRuntime> services)
        {
            WorkflowRunner run = new WorkflowRunner();
            // The runtime is disposed before returning, so everything a test reads later must
            // already be captured in Result and records.
            using (WorkflowRuntime runtime = new WorkflowRuntime())
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The runner and any test services are added before StartRuntime, so they are in
                // place when the workflow starts.
                runtime.AddService(run);
                if (services != null) services(runtime);
                // Both handlers are attached before the workflow starts, so a fast workflow cannot
                // end before anyone is listening.
                runtime.WorkflowCompleted += (s, e) => { run.Result = e; done.Set(); };
                runtime.WorkflowTerminated += (s, e) => { run.Result = e; done.Set(); };
                runtime.StartRuntime();
                create(runtime).Start();
                // Waits up to 120000 ms, two minutes, so a hung workflow fails the test instead of
                // blocking the run.
                Assert.True(done.WaitOne(120000), "the workflow did not end");
            }
            return run;
        }

        protected override bool TryGetProfile(Type workflowType, out TrackingProfile profile)
        {
            // Every workflow type gets the same profile, so what is tracked never depends on which
            // workflow runs.
            profile = GetProfile(workflowType, null);
            return true;
        }

        protected override TrackingProfile GetProfile(Type workflowType, Version profileVersionId)
        {
            TrackingProfile profile = new TrackingProfile { Version = new Version(1, 0) };
            UserTrackPoint point = new UserTrackPoint();
            // Activity with derived types and object with derived arguments match every user
            // tracking call, whatever activity makes it and whatever data it passes.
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
            // Returning false tells the runtime there is no newer profile to load.
            profile = null;
            return false;
        }

        protected override TrackingChannel GetTrackingChannel(TrackingParameters parameters)
        {
            return new Channel(this);
        }

        private sealed class Channel : TrackingChannel
        {
            private readonly WorkflowRunner run;

            public Channel(WorkflowRunner run)
            {
                this.run = run;
            }

            protected override void Send(TrackingRecord record)
            {
                UserTrackingRecord user = record as UserTrackingRecord;
                // Only user tracking records are kept; other kinds of record are ignored.
                if (user != null) lock (run.records) run.records.Add(user);
            }

            protected override void InstanceCompletedOrTerminated() { }
        }
    }
}
