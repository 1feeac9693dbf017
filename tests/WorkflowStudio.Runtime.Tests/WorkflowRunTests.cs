/*
 * Runs two short XOML workflows through WorkflowRunner to show how a failing SimpleMath division
 * affects the whole instance. One step template is formatted twice. With StopOnError True and the
 * catch-all fault handler cut out, the instance terminates with the activity's error. With False
 * and the handler kept, the division ends faulted and the Add step after it still runs.
 */
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions;
using WorkflowRuns;
using Xunit;

namespace WorkflowStudio.Runtime.Tests
{
    public class WorkflowRunTests
    {
        private const string Namespaces = "xmlns:m=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions\" xmlns:s=\"clr-namespace:System;Assembly=mscorlib\"";

        [Fact]
        public void FailingActivityTerminatesTheInstanceUnlessItsFaultHandlerTakesTheError()
        {
            // The doubled braces in FaultType come out of string.Format as single braces, which is
            // why the Replace call searches for the single-brace form.
            string steps = "<m:SimpleMath x:Name=\"divide\" Int1=\"1\" Int2=\"0\" Operand=\"Divide\" StopOnError=\"{0}\">"
                + "<FaultHandlersActivity x:Name=\"faults\"><FaultHandlerActivity x:Name=\"any\" FaultType=\"{{x:Type s:Exception}}\" /></FaultHandlersActivity></m:SimpleMath>"
                + "<m:SimpleMath x:Name=\"after\" Int1=\"1\" Int2=\"1\" Operand=\"Add\" />";
            string stops = WorkflowRunner.Flow(Namespaces, string.Format(steps, "True").Replace("<FaultHandlerActivity x:Name=\"any\" FaultType=\"{x:Type s:Exception}\" />", ""));
            // Start returns a task whose result is the runtime's event args, so the type of those
            // args tells termination from completion.
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(WorkflowRunner.Start(stops).Result);
            Assert.Equal("An error occurred: Cannot divide by zero.", terminated.Exception.Message);

            // StopOnError="False" (with the handler the designer writes under it): the error is taken and the next step runs.
            WorkflowCompletedEventArgs completed = WorkflowRunner.Start(WorkflowRunner.Flow(Namespaces, string.Format(steps, "False"))).Completed();
            Assert.Equal(ActivityExecutionResult.Faulted, completed.WorkflowDefinition.GetActivityByName("divide").ExecutionResult);
            // 1 plus 1 gives "2", which shows that the step after the faulted division really
            // executed.
            Assert.Equal("2", ((SimpleMath)completed.WorkflowDefinition.GetActivityByName("after")).Output);
        }
    }
}
