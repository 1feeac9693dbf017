using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Collections.ObjectModel; // For Collection<T>
using System.IO;  // For Path
using System.Xml.Serialization;

using Obrotro.Contracts.ProvisioningServices;
using SoapServer;
using System.Workflow.Activities.Rules;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using ActivityAttributes = Obrotro.WorkflowStudio.CustomActivities.Designers;
using EditorAttributes = Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.ProvisioningServer
{
    [ToolboxBitmap(typeof(DisconnectFromPVS), "Resources.000_DisconnectFromPVS_h32bit_16.png")]
    [LocDisplayName("ActivityName_DisconnectFromPVS", typeof(DisconnectFromPVS))]     // Banner text at the top of the property editer
    [ActivityTreePath("ActivityTreePath_PVS", typeof(DisconnectFromPVS))]             // The toolbox tree path to which the activity will be added
    [LocDescription("ActivityDesc_DisconnectFromPVS", typeof(DisconnectFromPVS))]     // The tool tip message for the activity
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_DisconnectFromPVS_h32bit_32.png", AssemblyType = typeof(DisconnectFromPVS))]
    [ActivityValidator(typeof(DisconnectFromPVSValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    public class DisconnectFromPVS : PVSActivityBase
    {
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "disconnectFromPVS";
        }

        public DisconnectFromPVS()
        {
            InitializeComponent();
        }
        
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            this.ExpandStringProperties(executionContext.Activity);
            // Close PVS connection
            Object  obj = GetConnectionObject();
            
            
            if (obj != null)
            {
                CommandSetClient channel = obj as CommandSetClient;
                channel.Close();
                channel = null;
            }
            else
            {
                throw new Exception(Resources.ERR_NoPVSConnection);

            }
            return ActivityExecutionStatus.Closed;
        }
    }

    public class DisconnectFromPVSValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            DisconnectFromPVS  activity = obj as DisconnectFromPVS;
            if ((activity != null) && (activity.Parent != null))
            {
                // There must be a ConnectToPVS activity in the workflow
                if (!GlobalUtilities.DependentActivityValidates(activity, "ConnectToPVS", typeof(PVSActivityBase)))
                {
                    validationErrors.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(
                        Resources.ERR_MandatoryConnection,
                        (int)ValidationErrorPriorities.High, false, "PVSConnection"));
                }
                else if (!GlobalUtilities.BindingValidates(activity, PVSActivityBase.PVSConnectionProperty)
                        && !GlobalUtilities.OnlyOneDependentActivityValidates(activity, "ConnectToPVS", typeof(PVSActivityBase)))
                {
                    validationErrors.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(
                        String.Format(Resources.ERR_MoreThanOneConnection,
                            GlobalUtilities.GetPropertyDisplayName(activity, "PVSConnection")),
                        (int)ValidationErrorPriorities.High, true, "PVSConnection"));
                }
                if (!GlobalUtilities.OptionalBindingValidates(activity, PVSActivityBase.PVSConnectionProperty))
                {
                    validationErrors.Add(new System.Workflow.ComponentModel.Compiler.ValidationError(
                        String.Format(Resources.ERR_InvalidBindingString,
                            GlobalUtilities.GetPropertyDisplayName(activity, "PVSConnection")),
                        (int)ValidationErrorPriorities.High, false, "PVSConnection"));
                }
                Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities.LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        }
    }

}
