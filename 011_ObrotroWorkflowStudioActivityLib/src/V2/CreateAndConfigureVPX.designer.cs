namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using System.Diagnostics;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
    using System.Workflow.ComponentModel.Design;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using System.Workflow.ComponentModel.Serialization;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using System.Drawing.Design;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;

	public partial class CreateAndConfigureVPX : XenServerActivityBase
	{
        [DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "createAndConfigureVPX";
		}
	}
}
