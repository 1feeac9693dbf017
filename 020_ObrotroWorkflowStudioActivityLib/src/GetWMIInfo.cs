/*
 * Declares a general WMI activity that keeps the WMIClass handling of User.WMIActivityBase and is
 * checked at design time by GetWMIInfoValidator. At run time it expands its string properties,
 * hands the work to the base Execute, and turns any failure into one exception whose message
 * combines resource text with the error details.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.WMI
{
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Drawing;
    using System.Security.Cryptography;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;

    [
    BaseActivityDesignerAttribute(ImageResourceName="Resources.GetWMIInfo32.png", AssemblyType=typeof(GetWMIInfo)), 
    PropertyAttributeOverrideAttribute("Output", typeof(DescriptionAttribute), new object[] { "The WMI query results." }), 
    LocDescription("ActivityDesc_GetWMIInfo", typeof(GetWMIInfo)), 
    ActivityValidator(typeof(GetWMIInfoValidator)), 
    LocDisplayName("ActivityName_GetWMIInfo", typeof(GetWMIInfo)), 
    ActivityTreePath("ActivityTreePath_Windows", typeof(GetWMIInfo)), 
    Designer(typeof(BaseActivityDesigner)), 
    ToolboxBitmap(typeof(GetWMIInfo), "Resources.GetWMIInfo16.png")
    ]
    public class GetWMIInfo : User.WMIActivityBase
    {
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getWMIInfo";
        }

        public GetWMIInfo()
        {
            this.InitializeComponent();
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before base.Execute and outside the try block, so an exception from expansion
            // is not wrapped.
            this.ExpandStringProperties(executionContext.Activity);
            try
            {
                base.Execute(executionContext);
            }
            catch (Exception exception)
            {
                string message = string.Format(Properties.Resources.ERR_GenericException, exception.Message.ToString());
                if ((exception.InnerException != null) && (exception.InnerException.ToString().Length > 0))
                {
                    // Appends the inner exception's full ToString output, stack trace included;
                    // the newline is added to the format string, so each appended block ends its
                    // line.
                    message = message + string.Format(Properties.Resources.ERR_GenericExceptionExtra + "\n", exception.InnerException.ToString());
                }
                // The new exception carries only this text, with no InnerException, whatever type
                // was caught.
                throw new Exception(message);
            }
            // Reached only when base.Execute does not throw; the base's returned status is
            // discarded.
            return ActivityExecutionStatus.Closed;
        }
    }
}
