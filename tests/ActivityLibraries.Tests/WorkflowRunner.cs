using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Workflow.Runtime;
using System.Xml;
using Xunit;

namespace ActivityLibraries.Tests
{
    /// <summary>Runs a workflow on the WF3 stand-in, as the runtime gets it (markup, or a compiled workflow type with its parameters), and returns how it ended.</summary>
    internal static class WorkflowRunner
    {
        internal const string Markup = " xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\"";

        internal static EventArgs Run(string xoml)
        {
            return Run(r => r.CreateWorkflow(XmlReader.Create(new StringReader(xoml))));
        }

        internal static EventArgs Run(Type workflow, Dictionary<string, object> parameters)
        {
            return Run(r => r.CreateWorkflow(workflow, parameters, Guid.NewGuid()));
        }

        /// <summary>The completed workflow; a terminated one fails the test with its error.</summary>
        internal static WorkflowCompletedEventArgs Completed(EventArgs result)
        {
            WorkflowTerminatedEventArgs terminated = result as WorkflowTerminatedEventArgs;
            Assert.True(terminated == null, terminated == null ? null : terminated.Exception.ToString());
            return Assert.IsType<WorkflowCompletedEventArgs>(result);
        }

        private static EventArgs Run(Func<WorkflowRuntime, WorkflowInstance> create)
        {
            using (WorkflowRuntime runtime = new WorkflowRuntime())
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                EventArgs result = null;
                runtime.WorkflowCompleted += (s, e) => { result = e; done.Set(); };
                runtime.WorkflowTerminated += (s, e) => { result = e; done.Set(); };
                runtime.StartRuntime();
                create(runtime).Start();
                Assert.True(done.WaitOne(120000), "the workflow did not end");
                return result;
            }
        }
    }
}
