/*
 * Runs a workflow with one start-workflow activity named kickOff instead of its own name. Before
 * the run, the data exchange, communication and data storage services are registered on the
 * runtime. The storage service gets a fresh temporary folder, which the finally block deletes. The
 * run must complete, leave the activity's WorkflowRuntime at -1 and record exactly one message
 * saying nothing was started because the workflow runs in the designer.
 */
using System;
using System.IO;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2;
using Obrotro.WorkflowStudio.Services.WWFServices;
using WorkflowRuns;
using Xunit;

namespace CustomActivities.Tests
{
    // 039's own children bind to the activity by the name its code gives it ("startWorkflow"); a workflow
    // that names it otherwise still runs them against it.
    public class RenamedActivityTests
    {
        [Fact]
        public void StartWorkflowRenamedInTheWorkflowStillBindsItsOwnChildren()
        {
            // The trailing separator is needed: the same string is used as the folder and as the
            // prefix of the config file path, which must land inside it.
            string store = Path.Combine(Path.GetTempPath(), "kickoff-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            try
            {
                WorkflowRunner run = WorkflowRunner.Start(WorkflowRunner.Flow("xmlns:m=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2;Assembly=Obrotro.WorkflowStudio.CustomActivities.WorkflowMgmt.V2\"",
                    "<m:StartWorkflowActivity x:Name=\"kickOff\" WorkflowName=\"Reports.Daily\" />"), runtime =>
                {
                    ExternalDataExchangeService exchange = new ExternalDataExchangeService();
                    runtime.AddService(exchange);
                    exchange.AddService(new InternalCommService(runtime, 0));
                    runtime.AddService(new RuntimeDataStorageService(false, store + "ConfigDataStore.xml", false, store, "0"));
                });
                WorkflowCompletedEventArgs completed = Assert.IsType<WorkflowCompletedEventArgs>(run.Result);
                // Looks the activity up by the name the workflow gave it.
                StartWorkflowActivity start = (StartWorkflowActivity)completed.WorkflowDefinition.GetActivityByName("kickOff");
                Assert.Equal(-1, start.WorkflowRuntime);
                Assert.Equal("The workflow was not started because this workflow is running in the designer.", Assert.Single(run.UserData("StartWorkflow")));
            }
            finally
            {
                if (Directory.Exists(store)) Directory.Delete(store, true);
            }
        }
    }
}
