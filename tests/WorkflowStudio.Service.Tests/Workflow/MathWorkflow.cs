/*
 * Builds its three child activities in code and chains them with ActivityBind. add reads the
 * workflow's First and Second, divide reads add's Output and the workflow's Divisor, and report
 * writes divide's Output. Each bind finds its source by activity name, so every Name must match
 * the string used in the binds that read it.
 */
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using Obrotro.WorkflowStudio.ActivityLibrary.WorkflowMathFunctions;
using Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2;

namespace WorkflowStudio.ExampleWorkflows
{
    /// <summary>
    /// Adds First and Second, divides the sum by Divisor, and reports the quotient as user
    /// tracking data ("Result"). A Divisor of 0 makes the division fail.
    /// </summary>
    public class MathWorkflow : SequentialWorkflowActivity
    {
        public static DependencyProperty FirstProperty = DependencyProperty.Register("First", typeof(string), typeof(MathWorkflow));
        public static DependencyProperty SecondProperty = DependencyProperty.Register("Second", typeof(string), typeof(MathWorkflow));
        /// <summary>
        /// With no Divisor supplied the default "1" applies, so the reported quotient equals the
        /// sum.
        /// </summary>
        public static DependencyProperty DivisorProperty = DependencyProperty.Register("Divisor", typeof(string), typeof(MathWorkflow), new PropertyMetadata("1"));

        public MathWorkflow()
        {
            // The binds name "MathWorkflow" as their source, and tracking reports it under this
            // name too.
            Name = "MathWorkflow";
            SimpleMath add = new SimpleMath { Name = "add", Operand = EnumOperand.Add };
            add.SetBinding(SimpleMath.Int1Property, new ActivityBind("MathWorkflow", "First"));
            add.SetBinding(SimpleMath.Int2Property, new ActivityBind("MathWorkflow", "Second"));
            SimpleMath divide = new SimpleMath { Name = "divide", Operand = EnumOperand.Divide };
            divide.SetBinding(SimpleMath.Int1Property, new ActivityBind("add", "Output"));
            divide.SetBinding(SimpleMath.Int2Property, new ActivityBind("MathWorkflow", "Divisor"));
            WriteMessage report = new WriteMessage { Name = "report", DataName = "Result" };
            report.SetBinding(WriteMessage.ValueProperty, new ActivityBind("divide", "Output"));
            // The order of these Add calls is the order in which the sequence runs them.
            Activities.Add(add);
            Activities.Add(divide);
            Activities.Add(report);
        }

        /// <summary>
        /// Run parameters from the client's dictionary are set through these public properties,
        /// matched by name.
        /// </summary>
        public string First { get { return (string)GetValue(FirstProperty); } set { SetValue(FirstProperty, value); } }
        public string Second { get { return (string)GetValue(SecondProperty); } set { SetValue(SecondProperty, value); } }
        public string Divisor { get { return (string)GetValue(DivisorProperty); } set { SetValue(DivisorProperty, value); } }
    }
}
