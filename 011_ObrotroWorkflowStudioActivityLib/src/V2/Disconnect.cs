using System.Diagnostics;
using System;
using System.Drawing;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;


namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using XenAPI;


    [Designer(typeof(BaseActivityDesigner)), BaseActivityDesigner(ImageResourceName = "Resources.000_DisconnectFromServer_h32bit_32.png", AssemblyType = typeof(Disconnect))]
    [LocDisplayName("ActivityName_Disconnect", typeof(Disconnect))]
    [ActivityTreePath("ActivityTreePath_XenServer", typeof(Disconnect))]
    [LocDescription("ActivityDesc_Disconnect", typeof(Disconnect))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]  //Adding a Custom Serializer for keeping the Bindings in Insertion Order
    [ToolboxBitmap(typeof(Disconnect), "Resources.000_DisconnectFromServer_h32bit_16.png")]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [ActivityValidator(typeof(DisconnectValidator))]
    public class Disconnect : XenServerActivityBase
    {
        #region Component Designer generated code

        /// <summary>
        /// This method is required for Visual Studio's code designer support.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "disconnectServer";
        }

        #endregion

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public Disconnect()
        {
            InitializeComponent();

        }


        #endregion

        #region Execute Method

        ///<summary>
        /// Overriden Execute Function
        ///</summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //Expand any string properties which may be referencing any workflow variables.
            Activity rootActivity = executionContext.Activity;
            ExpandStringProperties(rootActivity);

            try
            {
                //Get a reference to an Existing Connection.
                Session xenSession = null;
                xenSession = GetConnection();
                xenSession.logout();


            }
            catch (Failure ex)
            {
                // Only a XenAPI Failure is wrapped, and it is kept as the inner exception. Any
                // other exception leaves Execute unchanged.
                throw new XenServerException(ex.Message, ex);
            }

            // Closed is reached only when logout returned without throwing.
            return ActivityExecutionStatus.Closed;
        }

        #endregion
    }

    
    public class DisconnectValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Anything other than a Disconnect, or a Disconnect with no parent, gets back an empty
            // collection. Only activities placed in a workflow are checked.
            Disconnect activity = obj as Disconnect;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if ((activity != null) && (activity.Parent != null))
            {
            	// Activities when run are consider the top level composite activity in the file.
            	// This may be something other then the root of composite activity tree.
            	// This recalculates the parent as the top level composite for validations only.
            	CompositeActivity topActivity = (CompositeActivity)GlobalUtilities.GetTopLevelActivity(activity);
            	
                // If none found for this connection, then flag it as an Error.
            	// This ensures that the Disconnect activity is not the first activity in the sequence
                ConnectToServer activityConnectToServer = (ConnectToServer)GlobalUtilities.FindActivity(topActivity, activity, typeof(ConnectToServer).Name, typeof(XenServerActivityBase));
                // Error 100 is added when no ConnectToServer is found, but validation goes on, so
                // the duplicate check below still runs.
                if (activityConnectToServer == null)
                {
                    validationErrors.Add(new ValidationError(Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties.Resources.ERR_ConnectToServer_ActivityNotFound, 100));
            	}
                
                // If another Disconnect precedes this one within the scope of the sequence, 
                // then raise an error.
                Activity currentActivity = null;
                // Only the direct children of the top-level composite are scanned, in order. The
                // loop stops at the first Disconnect it meets. If that is this activity, nothing
                // is added; otherwise one error 200 is added, however many earlier Disconnects
                // there are.
                foreach (Activity currentAct in topActivity.Activities)
                {
                	currentActivity = currentAct as Disconnect;
                    if (currentActivity == activity) {
                        break;
                    }
                	if (currentActivity != null){
                		validationErrors.Add(new ValidationError(Resources.ERR_ConnectToServer_Duplicate, 200));
                        break;
                	}
            	}
                
                // This runs whether or not errors were added above.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }
            
            return validationErrors;
        }
    }
}
