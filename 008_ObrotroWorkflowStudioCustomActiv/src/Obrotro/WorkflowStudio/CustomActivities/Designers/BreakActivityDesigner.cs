using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.Activities.Rules.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel.Design.Serialization;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.WorkflowControl.V2;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
  /// <summary>
  /// Limits where a break step may be dropped in the designer.
  /// </summary>
  public class BreakActivityDesigner : BaseActivityDesigner
  {
    /// <summary>
    /// Determines if this activity can be parented by the given designer.
    /// </summary>
    /// <param name="parentActivityDesigner">The designer to check.</param>
    /// <returns>True if the designer can be a parent. Otherwise false.</returns>
    public override bool CanBeParentedTo(CompositeActivityDesigner parentActivityDesigner)
    {
      if (parentActivityDesigner == null)
      {
        throw new ArgumentNullException("The parentActivityDesigner parameter cannot be null.");
      }

      bool allowableDesigner = false;

      // Make sure this activity is inside a While Loop or a For Each Loop
      for (Activity activity = parentActivityDesigner.Activity;
          !allowableDesigner && activity != null;
          activity = activity.Parent)
      {
        // The walk starts at the proposed parent and climbs every ancestor, so a break inside an
        // IfElse inside a ForEach is allowed. 'is' also accepts subclasses of either loop.
        if (activity is ForEach || activity is WhileLoop)
        {
          allowableDesigner = true;
        }
      }

      // The base rule is consulted only once a loop ancestor was found.
      return allowableDesigner && base.CanBeParentedTo(parentActivityDesigner);

    }  // end CanBeParentedTo()

  }  // end class BreakActivityDesigner

}  // end namespace
