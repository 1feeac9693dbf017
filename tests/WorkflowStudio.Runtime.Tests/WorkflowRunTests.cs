using System;
using System.Collections.Generic;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions;
using WorkflowRuns;
using Xunit;

namespace WorkflowStudio.Runtime.Tests
{
    /// <summary>A workflow as the designer compiles one: parameters in (First, Second), out (Result), project activities bound to them.</summary>
    public class MathWorkflow : SequentialWorkflowActivity
    {
        public static DependencyProperty FirstProperty = DependencyProperty.Register("First", typeof(object), typeof(MathWorkflow));
        public static DependencyProperty SecondProperty = DependencyProperty.Register("Second", typeof(object), typeof(MathWorkflow));

        public MathWorkflow()
        {
            Name = "MathWorkflow";
            SimpleMath add = new SimpleMath { Name = "add", Operand = EnumOperand.Add };
            add.SetBinding(SimpleMath.Int1Property, new ActivityBind("MathWorkflow", "First"));
            add.SetBinding(SimpleMath.Int2Property, new ActivityBind("MathWorkflow", "Second"));
            SimpleMath times = new SimpleMath { Name = "times", Operand = EnumOperand.Multiply, Int2 = "10" };
            times.SetBinding(SimpleMath.Int1Property, new ActivityBind("add", "Output"));
            times.SetBinding(SimpleMath.OutputProperty, new ActivityBind("MathWorkflow", "Result"));
            Activities.Add(add);
            Activities.Add(times);
        }

        public object First { get { return GetValue(FirstProperty); } set { SetValue(FirstProperty, value); } }
        public object Second { get { return GetValue(SecondProperty); } set { SetValue(SecondProperty, value); } }
        public object Result { get; set; }
    }

    public class WorkflowRunTests
    {
        private const string Namespaces = "xmlns:m=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions\" xmlns:s=\"clr-namespace:System;Assembly=mscorlib\"";

        [Fact]
        public void ParametersGoInByPropertyAndComeOutAsOutputs()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "First", "2" }, { "Second", "3" } };
            WorkflowCompletedEventArgs completed = WorkflowRunner.Start(typeof(MathWorkflow), parameters).Completed();
            Assert.Equal("50", completed.OutputParameters["Result"]);

            // The same workflow as markup: its activities run in order, the second reading the first's output.
            completed = WorkflowRunner.Start(WorkflowRunner.Flow(Namespaces, "<m:SimpleMath x:Name=\"add\" Int1=\"2\" Int2=\"3\" Operand=\"Add\" />"
                + "<m:SimpleMath x:Name=\"times\" Int1=\"{ActivityBind add,Path=Output}\" Int2=\"10\" Operand=\"Multiply\" />")).Completed();
            Assert.Equal("50", ((SimpleMath)completed.WorkflowDefinition.GetActivityByName("times")).Output);
        }

        [Fact]
        public void FailingActivityTerminatesTheInstanceUnlessItsFaultHandlerTakesTheError()
        {
            string steps = "<m:SimpleMath x:Name=\"divide\" Int1=\"1\" Int2=\"0\" Operand=\"Divide\" StopOnError=\"{0}\">"
                + "<FaultHandlersActivity x:Name=\"faults\"><FaultHandlerActivity x:Name=\"any\" FaultType=\"{{x:Type s:Exception}}\" /></FaultHandlersActivity></m:SimpleMath>"
                + "<m:SimpleMath x:Name=\"after\" Int1=\"1\" Int2=\"1\" Operand=\"Add\" />";
            string stops = WorkflowRunner.Flow(Namespaces, string.Format(steps, "True").Replace("<FaultHandlerActivity x:Name=\"any\" FaultType=\"{x:Type s:Exception}\" />", ""));
            WorkflowTerminatedEventArgs terminated = Assert.IsType<WorkflowTerminatedEventArgs>(WorkflowRunner.Start(stops).Result);
            Assert.Equal("An error occurred: Cannot divide by zero.", terminated.Exception.Message);

            // StopOnError="False" (with the handler the designer writes under it): the error is taken and the next step runs.
            WorkflowCompletedEventArgs completed = WorkflowRunner.Start(WorkflowRunner.Flow(Namespaces, string.Format(steps, "False"))).Completed();
            Assert.Equal(ActivityExecutionResult.Faulted, completed.WorkflowDefinition.GetActivityByName("divide").ExecutionResult);
            Assert.Equal("2", ((SimpleMath)completed.WorkflowDefinition.GetActivityByName("after")).Output);
        }
    }
}
