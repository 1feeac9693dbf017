/*
 * Holds the designer-maintained part of WhereObject: InitializeComponent, which the constructor
 * calls before it sets default values, gives each new instance the name whereObject.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using System.Diagnostics;
    using System.ComponentModel.Design;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Compiler;
    using System.Management.Automation;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;

    public partial class WhereObject : PSActivityBase
    {
        /// <summary>
        /// Marks the method so the debugger steps over it instead of stopping inside.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent() {	// don't touch, managed through designer
            this.Name = "whereObject";
        }
    }
}
