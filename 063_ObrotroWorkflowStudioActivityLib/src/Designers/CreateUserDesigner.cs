/*
 * Designer for the CreateUser activity that listens for component changes. When FirstName,
 * Initials or LastName changes on a CreateUser, it calls GenerateNamesIfNeeded.
 */
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using System.ComponentModel.Design;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Designers
{
    public class CreateUserDesigner : BaseActivityDesigner
    {
        protected override void Initialize(System.Workflow.ComponentModel.Activity activity)
        {
            base.Initialize(activity);
            IComponentChangeService cs = GetService(typeof(IComponentChangeService))
                as IComponentChangeService;
            if (cs != null)
            {
                // Without IComponentChangeService the designer still initializes, but edits to
                // name properties trigger nothing.
                cs.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
            }
        }

        private void OnComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            CreateUser user = e.Component as CreateUser;
            // Changes with no Member, or to components other than CreateUser, are ignored.
            if (user != null && e.Member != null)
            {
                if (e.Member.Name == "FirstName" || e.Member.Name == "Initials" || e.Member.Name == "LastName")
                {
                    user.GenerateNamesIfNeeded();
                }
            }
        }
    }
}
