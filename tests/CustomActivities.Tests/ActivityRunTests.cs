using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2;
using Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2;
using Obrotro.WorkflowStudio.Services.WWFServices;
using WorkflowRuns;
using Xunit;

namespace CustomActivities.Tests
{
    // The custom activities run in workflows on the WF3 stand-in, read from markup as the runtime gets them.
    public class ActivityRunTests
    {
        private static string Flow(string activities)
        {
            return WorkflowRunner.Flow("xmlns:c=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2;Assembly=Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2\""
                + " xmlns:p=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2;Assembly=Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2\""
                + " xmlns:m=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2;Assembly=Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2\"", activities);
        }

        // 008: ForEach runs its child once per item, the child reading the current item and count.
        [Fact]
        public void ForEachRunsItsChildOncePerItemAndStopsWithoutACollection()
        {
            WorkflowRunner run = WorkflowRunner.Start(Flow("<c:ForEach x:Name=\"forEach1\" InputCollection=\"alpha,beta\">"
                + "<c:WriteMessage x:Name=\"write1\" DataName=\"item\" Value=\"[Activity=forEach1, Path=CurrentItem] is item [Activity=forEach1, Path=CurrentCounter]\" />"
                + "</c:ForEach>"));
            Assert.IsType<WorkflowCompletedEventArgs>(run.Result);
            Assert.Equal(new object[] { "alpha is item 1", "beta is item 2" }, run.UserData("item").ToArray());

            run = WorkflowRunner.Start(Flow("<c:ForEach x:Name=\"forEach1\"><c:WriteMessage x:Name=\"write1\" Value=\"x\" /></c:ForEach>"));
            Assert.Contains("The input collection is missing or is not a collection.", Assert.IsType<WorkflowTerminatedEventArgs>(run.Result).Exception.Message);
        }

        // 008: While Loop's maximum count may be a binding string, read when the loop starts.
        [Fact]
        public void WhileLoopStopsAtABoundMaximumCount()
        {
            WorkflowRunner run = WorkflowRunner.Start(Flow("<c:WriteMessage x:Name=\"write1\" DataName=\"limit\" Value=\"2\" />"
                + "<c:WhileLoop x:Name=\"loop1\" MaxExecuteCount=\"[Activity=write1, Path=Value]\">"
                + "<c:WriteMessage x:Name=\"write2\" DataName=\"pass\" Value=\"[Activity=loop1, Path=CurrentCounter]\" /></c:WhileLoop>"));
            Assert.IsType<WorkflowCompletedEventArgs>(run.Result);
            Assert.Equal(new object[] { "1", "2" }, run.UserData("pass").ToArray());
        }

        // 012: the base class expands binding strings in text properties: a dotted path is read
        // through the object, several bindings join as text, an unknown activity stays as written.
        [Fact]
        public void BindingStringsFollowPathsAndLeaveUnknownActivitiesAsWritten()
        {
            WorkflowRunner run = WorkflowRunner.Start(Flow("<c:WriteMessage x:Name=\"write1\" DataName=\"first\" Value=\"ab,cde\" />"
                + "<c:WriteMessage x:Name=\"write2\" DataName=\"second\" Value=\"[Activity=write1, Path=Value.Length] [Activity=write1, Path=DataName] [Activity=nowhere, Path=Value]\" />"));
            Assert.IsType<WorkflowCompletedEventArgs>(run.Result);
            Assert.Equal("6 first [Activity=nowhere, Path=Value]", Assert.Single(run.UserData("second")));
        }

        // 012: a resolved value goes in as written, even with "$" sequences as in script text.
        [Fact]
        public void BindingStringsKeepDollarSignsOfTheValue()
        {
            WorkflowRunner run = WorkflowRunner.Start(Flow("<c:WriteMessage x:Name=\"write1\" DataName=\"first\" Value=\"$_.Name costs $0\" />"
                + "<c:WriteMessage x:Name=\"write2\" DataName=\"second\" Value=\"[Activity=write1, Path=Value]!\" />"));
            Assert.IsType<WorkflowCompletedEventArgs>(run.Result);
            Assert.Equal("$_.Name costs $0!", Assert.Single(run.UserData("second")));
        }

        // 009: Get-Process finds this machine's processes by the names given as its input (ordered by name, then id), and
        // Sort-Object, its Input bound to that output, orders them by the chosen property (descending, the activity's default);
        // both run in the engine's default session. Sort Object without input stops at its own check before any command runs.
        [Fact]
        public void GetProcessFindsTheNamedProcessesAndSortObjectOrdersThem()
        {
            string folder = Path.Combine(Path.GetTempPath(), "getprocess-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            List<Process> started = new List<Process>();
            try
            {
                foreach (string name in new[] { "wfsorta", "wfsortb", "wfsorta" })
                {
                    string program = Path.Combine(folder, name);
                    if (!File.Exists(program)) File.Copy("/bin/sleep", program);
                    started.Add(Process.Start(new ProcessStartInfo(program, "60") { UseShellExecute = false }));
                }
                WorkflowRunner run = WorkflowRunner.Start(Flow("<p:GetProcess x:Name=\"getProcess1\" InputProcs=\"wfsorta,wfsortb\" />"
                    + "<p:SortObject x:Name=\"sort1\" SortProperty=\"Id\" Input=\"{ActivityBind getProcess1,Path=Output}\" />"));
                WorkflowCompletedEventArgs completed = run.Completed();
                Collection<PSObject> found = (Collection<PSObject>)((GetProcess)completed.WorkflowDefinition.GetActivityByName("getProcess1")).Output;
                Assert.Equal(new[] { started[0].Id, started[2].Id }.OrderBy(id => id).Concat(new[] { started[1].Id }), found.Select(p => ((Process)p.BaseObject).Id));
                Assert.Equal("Processes found: 3", Assert.Single(run.UserData("Get-Proc.ps1, Found {0}")));
                SortObject sort = (SortObject)completed.WorkflowDefinition.GetActivityByName("sort1");
                Assert.Equal(started.Select(p => p.Id).OrderByDescending(id => id), ((Collection<PSObject>)sort.Output).Select(p => ((Process)p.BaseObject).Id));
            }
            finally
            {
                foreach (Process process in started) process.Kill();
                Directory.Delete(folder, true);
            }

            WorkflowRunner unsorted = WorkflowRunner.Start(Flow("<p:SortObject x:Name=\"sort1\" SortProperty=\"Name\" />"));
            Assert.Equal("The 'Input' property holds no objects to sort.", Assert.IsType<WorkflowTerminatedEventArgs>(unsorted.Result).Exception.Message);
        }

        // 009: with Continue If Input Object Null set, Export To XML and Export To CSV pass over an empty input.
        [Fact]
        public void ExportsWithoutInputContinueWhenAskedTo()
        {
            WorkflowRunner run = WorkflowRunner.Start(Flow("<p:ExportToXML x:Name=\"toXml\" FolderPath=\"/tmp\" Filename=\"none.xml\" ContinueIfInputObjectNull=\"True\" />"
                + "<p:ExportToCSV x:Name=\"toCsv\" FolderPath=\"/tmp\" Filename=\"none.csv\" ContinueIfInputObjectNull=\"True\" />"));
            Assert.IsType<WorkflowCompletedEventArgs>(run.Result);
        }

        // 039: Start Workflow reads its job and runtime through the runtime's internal service; with no
        // local runtime in the store (as in the designer) it records that nothing was started.
        [Fact]
        public void StartWorkflowWithoutALocalRuntimeRecordsThatNothingStarted()
        {
            string store = Path.Combine(Path.GetTempPath(), "startworkflow-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            try
            {
                WorkflowRunner run = WorkflowRunner.Start(Flow("<m:StartWorkflowActivity x:Name=\"startWorkflow\" WorkflowName=\"Reports.Daily\" />"), runtime =>
                {
                    ExternalDataExchangeService exchange = new ExternalDataExchangeService();
                    runtime.AddService(exchange);
                    exchange.AddService(new InternalCommService(runtime, 0));
                    runtime.AddService(new RuntimeDataStorageService(false, store + "ConfigDataStore.xml", false, store, "0"));
                });
                WorkflowCompletedEventArgs completed = Assert.IsType<WorkflowCompletedEventArgs>(run.Result);
                StartWorkflowActivity start = (StartWorkflowActivity)completed.WorkflowDefinition.GetActivityByName("startWorkflow");
                Assert.Equal(completed.WorkflowInstance.InstanceId, start.InstanceID);
                Assert.Equal(-1, start.WorkflowRuntime);
                Assert.Equal(Guid.Empty, start.JobID);
                Assert.Equal("The workflow was not started because this workflow is running in the designer.", Assert.Single(run.UserData("StartWorkflow")));
            }
            finally
            {
                if (Directory.Exists(store)) Directory.Delete(store, true);
            }
        }
    }
}
