using Obrotro.WorkflowStudio.CustomActivities.Designers;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Designers
{
}
