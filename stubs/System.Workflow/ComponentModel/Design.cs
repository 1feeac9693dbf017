// Stand-in for WF3's System.Workflow.ComponentModel (Mono ships an empty shell): the designer and toolbox
// base types that the project's activity designers and toolbox items derive from. Nothing here draws or
// designs; the types exist so that an activity class's Designer and ToolboxItem attributes load at run time.
using System;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace System.Workflow.ComponentModel.Design
{
    public class ActivityDesigner
    {
    }

    public abstract class CompositeActivityDesigner : ActivityDesigner
    {
    }

    public class SequenceDesigner : CompositeActivityDesigner
    {
    }

    public class ParallelActivityDesigner : CompositeActivityDesigner
    {
    }

    public class FreeformActivityDesigner : CompositeActivityDesigner
    {
    }

    public class SequentialWorkflowRootDesigner : CompositeActivityDesigner
    {
    }

    /// <summary>A toolbox item that creates an activity; the toolbox's own work is ToolboxItem's.</summary>
    [Serializable]
    public class ActivityToolboxItem : ToolboxItem
    {
        public ActivityToolboxItem() { }

        public ActivityToolboxItem(Type type) : base(type) { }

        protected ActivityToolboxItem(SerializationInfo info, StreamingContext context)
        {
            Deserialize(info, context);
        }
    }
}
