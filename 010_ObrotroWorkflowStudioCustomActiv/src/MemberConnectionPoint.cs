/*
 * Defines a connection point that also carries one activity member, so that a connector between
 * two such points binds those members. A point is built either from an existing ActivityMember or
 * from a member name that the designer resolves to a DependencyProperty.
 */
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.Activities.Rules;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.CodeDom;
using System.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{    
    public class MemberConnectionPoint : ConnectionPoint 
    {
        private ActivityMember activityMember;

        public MemberConnectionPoint(ActivityDesigner activityDesigner, DesignerEdges designerEdge, int connectionIndex, ActivityMember activityMember) : base(activityDesigner, designerEdge, connectionIndex) 
        {
            this.activityMember = activityMember;
        }

        public MemberConnectionPoint(ActivityDesigner activityDesigner, DesignerEdges designerEdge, int connectionIndex, string activityMemberName) : base(activityDesigner, designerEdge, connectionIndex) 
        {
            // The designer must derive from ExtendedActivityDesigner, or the cast throws. If the
            // name does not resolve to a property, ActivityMember stays null.
            DependencyProperty aDP = ((ExtendedActivityDesigner)activityDesigner).GetActivityDependencyProperty(activityMemberName);
            if (aDP != null)
            {
                activityMember = new ActivityMember(aDP);
            }
        }

        public ActivityMember ActivityMember
        {
            get
            {
                return activityMember;
            }
        }
    }
}
