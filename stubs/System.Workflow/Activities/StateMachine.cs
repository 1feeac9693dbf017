// Stand-in for WF3's System.Workflow.Activities (Mono ships an empty shell): the state-machine root type
// and the state it derives from, which the designer library creates and names. No state machine runs here.
using System.Workflow.ComponentModel;

namespace System.Workflow.Activities
{
    /// <summary>A state of a state machine: the activities that run while the workflow is in it.</summary>
    public class StateActivity : CompositeActivity
    {
        public StateActivity() { }
    }

    /// <summary>The root of a state-machine workflow: itself the outermost state.</summary>
    public class StateMachineWorkflowActivity : StateActivity
    {
        public StateMachineWorkflowActivity() { }
    }
}
