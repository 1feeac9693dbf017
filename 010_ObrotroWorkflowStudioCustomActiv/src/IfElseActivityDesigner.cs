/*
 * Designer that gives an empty composite activity two SequenceActivity branches when it is
 * initialized and shows them side by side. It then refuses every insertion or removal of child
 * activities, so users cannot change the two branches through this designer.
 */
using System.Drawing.Design;
using System.Collections.ObjectModel;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    public class IfElseActivityDesigner : ParallelActivityDesigner
    {
        /// <summary>
        /// These fields hold the branches only when they were created here; they stay null if the
        /// activity already had children.
        /// </summary>
        SequenceActivity trueBranchSequenceActivity;
        SequenceActivity falseBranchSequenceActivity;
        
        protected override void Initialize(Activity activity)
        {
            base.Initialize(activity);

            // Create a compositeActivity with 2 sequnenceactivity/branches.
            CompositeActivity parent = activity as CompositeActivity;
            // Branches are added only when the composite has no children, so loading an activity
            // that already has branches does not add more.
            if (parent.Activities != null && parent.Activities.Count == 0)
            {
                trueBranchSequenceActivity = new SequenceActivity();
                falseBranchSequenceActivity = new SequenceActivity();

                // Order matters: the first child added is treated as the true branch, the second
                // as the false branch.
                parent.Activities.Add(trueBranchSequenceActivity);
                parent.Activities.Add(falseBranchSequenceActivity);
            }          
        }

        /// <summary>
        /// Returns false for any request, including an empty collection.
        /// </summary>
        public override bool CanRemoveActivities(ReadOnlyCollection<Activity> activitiesToRemove)
        {
            // Do not allow removal of activities form IfElseActivity designer.
            return false;
        }

        /// <summary>
        /// Returns false for every location and activity set, so nothing can be dropped into either
        /// branch.
        /// </summary>
        public override bool CanInsertActivities(HitTestInfo insertLocation, ReadOnlyCollection<Activity> activitiesToInsert)
        {
            // Do not allow insertion to IfElseActivity designer.
            return false;
        }
    }
}
